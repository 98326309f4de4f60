/*
 * Runs one plunder attempt. On show it reads whether the player started the attack and which enemy
 * or robbery entry is the target. It then shows the battle panel with a marker sweeping left and
 * right, and labels both players. When stop is pressed, StopEvent halts the sweep and asks
 * GetBattleResult for the outcome and amount. It parks the marker on the winning or losing side
 * and, after a short delay, hands over to SetResult. SetResult updates the matching model entry,
 * spends one try, records wins, saves the model and signals the main view to refresh a tab.
 */
namespace com.bribevex.Context.Game.RedPacketPlunder
{
    using com.bribevex.Common;
    using static com.bribevex.Common.RoleSetting;
    using com.bribevex.Context.UI;
    using com.bribevex.SDK;
    using com.bribevex.SDK.RedPacket;
    using com.bribevex.SDK.UI;
    using DG.Tweening;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class RedPacketPlunderBattleUIView : RedPacketPlunderBaseUIView
    {
        [AutoUIInject("Panel/Stop")]
        public EventTriggerListener Btn_Stop;
        [AutoUIInject("Panel")]
        public GameObject Panel_Battle;
        [AutoUIInject("Panel/Battle/Move")]
        public com.bribevex.SDK.Tween tween;
        [AutoUIInject("Panel/Battle/Move")]
        public RectTransform transform_Move;
        [AutoUIInject("Panel/PlayMine/value")]
        public Text txt_PlayerID;
        [AutoUIInject("Panel/PlayOther/value")]
        public Text txt_EnemyID;

        //Result
        [AutoUIInject("PanelResult")]
        public GameObject PanelResult;
        [AutoUIInject("PanelResult/Close")]
        public EventTriggerListener Close;
        [AutoUIInject("PanelResult/Title_Success")]
        public GameObject Title_Success;
        [AutoUIInject("PanelResult/Title_Fail")]
        public GameObject Title_Fail;
        [AutoUIInject("PanelResult/Moey_Success")]
        public GameObject Moey_Success;
        [AutoUIInject("PanelResult/Moey_Success/Value")]
        public Text Txt_SuccessMoney;
        [AutoUIInject("PanelResult/Moey_Fail")]
        public GameObject Moey_Fail;

        /// <summary>
        /// Written by GetBattleResult and read later by the delayed callback in StopEvent, so it
        /// holds the outcome of the latest attempt.
        /// </summary>
        public bool isSuccess;
        public float curMoneyNum;

        /// <summary>
        /// True when the battle was opened from the enemy list, which passes true as show parameter
        /// 0. It decides whether SetResult updates the enemy list or the robbed list, and whether
        /// the refresh signal asks for tab 0 or tab 1.
        /// </summary>
        public bool isVoluntaryPlunder;
        public RedPacketPlunderData curPlunderData;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            this.isVoluntaryPlunder = base.ShowParams.GetParam<bool>(0, false);
            // Parameter 1 is the targeted entry; if it is absent, the value kept from an earlier
            // showing is used.
            this.curPlunderData = base.ShowParams.GetParam<RedPacketPlunderData>(1, this.curPlunderData);
            this.Panel_Battle.SetActive(true);
            this.PanelResult.SetActive(false);
            // Stops any sweep left from an earlier showing before the tween data is rewritten and
            // the tween is started again.
            this.tween.KillActing();
            this.tween.TweenData.Time = 0.15f;
            // The marker yo-yos linearly between x = -218 and x = 220, taking 0.15 seconds per
            // leg.
            this.tween.TweenData.From = new Vector4(-218f, 0f, 0f, 0f);
            this.tween.TweenData.To = new Vector4(220f, 0f, 0f, 0f);
            this.tween.TweenData.LoopType = LoopType.Yoyo;
            this.tween.TweenData.DoTweenType = Ease.Linear;
            this.tween.PerformActing();
            LanguageManager.SetText(this.txt_PlayerID, ManagerMediator.TextDict.GetString(TextDictType.HongBaoQiangDuoName, UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.PlayerID));
            // The same name format is used for both sides; only the ID differs, this one taken
            // from the target entry.
            LanguageManager.SetText(this.txt_EnemyID, ManagerMediator.TextDict.GetString(TextDictType.HongBaoQiangDuoName, this.curPlunderData.PlayerID));
        }

        /// <summary>
        /// Decides isSuccess and, on a paid win, the amount. A win needs three things: the player's
        /// money lies strictly between PLUNDER_MIN_WIN_AMOUNT/100 and
        /// PLUNDER_NOT_WIN_RED_PACKET/100, no forced-loss streak is running, and the roll lands in
        /// its lower half. Everything else is a loss.
        /// </summary>
        public void GetBattleResult()
        {
            // The integer overload excludes the maximum, so roll is 0 to 9 and the test roll < 5
            // passes for five of the ten values.
            int roll = UnityEngine.Random.Range(0, 10);
            LogManager.LogError("RedPacketManager.Instance.playerMoney->" + RedPacketManager.Instance.playerMoney);
            if ((RedPacketManager.Instance.playerMoney < ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_NOT_WIN_RED_PACKET / 100f) && (RedPacketManager.Instance.playerMoney > ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_MIN_WIN_AMOUNT / 100f))
            {
                // A nonzero counter means a forced-loss streak after a chance win. With
                // PLUNDER_WIN_INEVITABLE_FAIL_NUM = 3 and the counter at 1, the counter goes 1 to
                // 2, then 2 to 3, then is reset to 0. That is three losses before rolling is
                // allowed again.
                if (base.Model.RedPacketPlunderSuccessAfterNum > 0)
                {
                    if (base.Model.RedPacketPlunderSuccessAfterNum < ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_WIN_INEVITABLE_FAIL_NUM)
                    {
                        base.Model.RedPacketPlunderSuccessAfterNum++;
                        this.isSuccess = false;
                    }
                    else
                    {
                        base.Model.RedPacketPlunderSuccessAfterNum = 0;
                        this.isSuccess = false;
                    }
                }
                else if (roll < 5)
                {
                    if (base.Model.CurPoolAmount > 0f)
                    {
                        // PLUNDER_WIN_MONEY is read as a "min,max" pair. The integer Random.Range
                        // excludes max, so "10,50" gives 10 to 49. The amount is in the same
                        // hundredths unit that StopEvent later divides by 100.
                        string[] winMoneyRange = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_WIN_MONEY.Split(new char[] { ',' });
                        float winMoney = UnityEngine.Random.Range(StringUtils.ToInt(winMoneyRange[0]), StringUtils.ToInt(winMoneyRange[1]));
                        // The win is capped by the pool. If the pool holds less than the roll, the
                        // whole remainder is paid and the pool drops to 0.
                        if (base.Model.CurPoolAmount > winMoney)
                        {
                            Singleton<RedPacketPlunderModel>.Instance.gainMoneyNum = winMoney;
                            base.Model.CurPoolAmount -= winMoney;
                        }
                        else
                        {
                            Singleton<RedPacketPlunderModel>.Instance.gainMoneyNum = base.Model.CurPoolAmount;
                            base.Model.CurPoolAmount = 0f;
                        }
                        this.isSuccess = true;
                        Singleton<RedPacketPlunderModel>.Instance.SaveData();
                        RedPacketManager.Instance.SetPlayerMoney(RedPacketManager.Instance.serverPlayerMoney);
                    }
                    else
                    {
                        // With an empty pool, the attempt still counts as won when isHaveRedCash
                        // is set, but the gain is zero and isRedPacketPlunderOpen is raised.
                        LogManager.LogError("RedPacketManager.Instance.isHaveRedCash->" + RedPacketManager.Instance.isHaveRedCash.ToString());
                        if (RedPacketManager.Instance.isHaveRedCash)
                        {
                            Singleton<RedPacketPlunderModel>.Instance.isRedPacketPlunderOpen = true;
                            Singleton<RedPacketPlunderModel>.Instance.gainMoneyNum = 0f;
                            this.isSuccess = true;
                        }
                        else
                        {
                            this.isSuccess = false;
                        }
                    }
                    // Runs after every attempt that reaches the roll branch, even when that
                    // attempt ends as a loss. This starts the forced-loss streak checked above.
                    base.Model.RedPacketPlunderSuccessAfterNum++;
                }
                else
                {
                    this.isSuccess = false;
                }
            }
            else
            {
                this.isSuccess = false;
            }
        }

        /// <summary>
        /// Called when stop is pressed. GetBattleResult has to run before the marker is placed,
        /// because the placement reads isSuccess.
        /// </summary>
        public void StopEvent()
        {
            // Integer x positions: a win lands the marker at 70 to 219, a loss somewhere on the
            // negative side.
            int successX = UnityEngine.Random.Range(70, 220);
            int failX = UnityEngine.Random.Range(-70, -220);
            this.tween.KillActing();
            this.GetBattleResult();
            this.transform_Move.localPosition = new Vector3(this.isSuccess ? successX : failX, 0f, 0f);
            // The result panel appears 0.3 seconds later so the stopped marker stays visible
            // first. gainMoneyNum is divided by 100 to turn hundredths into the displayed amount,
            // for example 35 becomes 0.35.
            ManagerMediator.TaskQueueManager.DelayAction(delegate {
                this.Panel_Battle.SetActive(false);
                this.PanelResult.SetActive(true);
                this.SetResult(this.isSuccess, Singleton<RedPacketPlunderModel>.Instance.gainMoneyNum / 100f);
            }, 0.3f, null);
        }

        /// <summary>
        /// Shows the result panel and writes the outcome back into the model. moneyNum is in
        /// display units, so it is multiplied by 100 wherever it is stored.
        /// </summary>
        public void SetResult(bool isSuccess, float moneyNum)
        {
            if (!isSuccess)
            {
                // Failed paths in GetBattleResult do not clear gainMoneyNum, so a stale amount is
                // zeroed here before it reaches the label or the model.
                moneyNum = 0f;
            }
            this.Title_Success.SetActive(isSuccess);
            this.Title_Fail.SetActive(!isSuccess);
            this.Moey_Success.SetActive(isSuccess);
            this.Moey_Fail.SetActive(!isSuccess);
            LanguageManager.SetText(this.Txt_SuccessMoney, "+" + ManagerMediator.TextDict.GetString(TextDictType.Yuan, moneyNum));
            if (this.isVoluntaryPlunder)
            {
                // Only the first enemy whose PlayerID matches is updated. The enemy's stored money
                // shrinks by the win, for example 0.35 becomes 35 subtracted.
                for (int i = 0; i < Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderEnemyDictionary.Count; i++)
                {
                    if (Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderEnemyDictionary[i].PlayerID == this.curPlunderData.PlayerID)
                    {
                        Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderEnemyDictionary[i].IsPlunder = true;
                        Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderEnemyDictionary[i].IsSuccess = isSuccess;
                        Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderEnemyDictionary[i].MoneyNum -= moneyNum * 100f;
                        LogManager.LogError("RedPacketPlunderEnemyDictionary index->" + i);
                        break;
                    }
                }
            }
            else
            {
                // A counterattack targets a robbed entry, which is matched by its Time stamp
                // instead of by player ID.
                for (int j = 0; j < Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRobbedDictionary.Count; j++)
                {
                    if (Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRobbedDictionary[j].Time == this.curPlunderData.Time)
                    {
                        Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRobbedDictionary[j].IsPlunder = true;
                        Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRobbedDictionary[j].IsSuccess = isSuccess;
                        break;
                    }
                }
            }
            // A try is spent whether the attempt was won or lost.
            Singleton<RedPacketPlunderModel>.Instance.RemainTimesRedPacketPlunder--;
            if (isSuccess)
            {
                LogManager.LogError("IdiomModel.Instance.HongBaoLueDuoJiLuDictionary.Count->" + Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRecordDictionary.Count);
                // Keys are the current Count, so records added only through here use keys 0, 1, 2
                // and so on in order. The main view shows this Count as the number of successes.
                Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRecordDictionary.Add(Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRecordDictionary.Count, new RedPacketPlunderData(this.curPlunderData.PlayerID, this.curPlunderData.MoneyNum, false, false, ManagerMediator.SystemTimeManager.GetTimeStamp(), moneyNum * 100f));
            }
            LogManager.LogError("Battle result CurpoolAmount->" + base.Model.CurPoolAmount);
            Singleton<RedPacketPlunderModel>.Instance.SaveData();
            // The mediator for the main view routes this value to ToggleClickCallBack, so the tab
            // that launched the battle is rebuilt with the new state.
            Singleton<RedPacketPlunderSignalManager>.Instance.ViewSignalManager.RefreshHongBaoQiangDuoInfoSignal.Dispatch(this.isVoluntaryPlunder ? 0 : 1);
        }
    }
}
