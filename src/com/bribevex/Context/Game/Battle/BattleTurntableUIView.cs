/*
 * Runs a battle lucky wheel: it shows gold, fills the prize slots from the wheel table, spins a
 * pointer and tracks an accumulated-spins bonus box. A spin is paid for by a remaining free spin
 * or by a rewarded video. Reward then counts the spin and either asks RedPacketManager to open a
 * red packet (every third spin, when one is available) or spins straight away. StartLottery is
 * also reachable from a signal wired in the mediator, and only a nonzero money argument stores the
 * amounts reported later. When the pointer stops, the callback set in TurntableEvent(true) grants
 * the landed prize and re-enables the start button that StartLottery disabled.
 */
using UnityEngine;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.UI;
using UnityEngine.UI;
using System;

namespace com.bribevex.Context.Game.Battle
{
    [Obsolete("已经被TurntableUIView合并")]
    public class BattleTurntableUIView : BattleBaseUIView
    {
        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Quit;
        [AutoUIInject("Mask")]
        public EventTriggerListener Close;
        [AutoUIInject("Panel/Bg/Light")]
        public GameObject Light;
        [AutoUIInject("Panel/Gold/Value")]
        public Text Gold;
        [AutoUIInject("Panel/Bg/Light/Light1")]
        public GameObject Light2;
        [AutoUIInject("Panel/Matters/MatterIconView?/Icon", 0, 6)]
        public Image[] Icons;
        [AutoUIInject("Panel/Matters/MatterIconView?/Name", 0, 6)]
        public Text[] Names;
        [AutoUIInject("Panel/Pointer")]
        public BattleZhuanPanControl Pointer;
        [AutoUIInject("Panel/StartTurn")]
        public EventTriggerListener StartTurn;
        [AutoUIInject("Panel/StartTurn")]
        public Image StartTurnIcon;
        [AutoUIInject("Panel/StartTurn/Free")]
        public GameObject Free;
        [AutoUIInject("Panel/StartTurn/Video")]
        public GameObject Video;
        [AutoUIInject("Panel/LeiJi/Progress/Value")]
        public Image Progress;
        [AutoUIInject("Panel/LeiJi/Progress/Tip")]
        public Text Tip;
        [AutoUIInject("Panel/LeiJi/Button/LingQu")]
        public EventTriggerListener LingQu;
        [AutoUIInject("Panel/LeiJi/Button/UnLingQu")]
        public EventTriggerListener UnLingQu;

        /// <summary>
        /// Step counter for the light animation, cycling 0 to 3 so the light turns to 0, 15, 30 and
        /// 45 degrees every half second.
        /// </summary>
        private int isShineRotate;
        private BattleConstantsConfig _config;
        /// <summary>
        /// _money and _total are set only by StartLottery with a nonzero amount and are read when
        /// the pointer lands on the red-packet prize.
        /// </summary>
        private float _money;
        private float _total;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            _config = ManagerMediator.ConfigManager.BattleConstantsConfig;
            TurntableEvent(true);
            LightAni();
            SetGold();

            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateBattleZhuanPan>(
                  (tableRow) =>
                  {
                      // Template ids start at 1 while the slot arrays start at 0, so id 1 fills
                      // slot 0; rows whose item is missing from the item table are skipped.
                      var index = tableRow.TemplateId - 1;
                      var itemInfo = ManagerMediator.DataManager.GetTableData<TableTemplateBattleItem>(tableRow.ItemId);

                      if (itemInfo == null)
                      {
                          return;
                      }

                      // Slot 5 keeps the sprite it already has; only its count text is set.
                      if (index != 5)
                      {
                          RSpriteLoader.SetSprite(Icons[index], itemInfo.SpriteId);
                      }

                      LanguageManager.SetText(Names[index], tableRow.Count.ToString());
                  });
        }

        public void SetGold()
        {
            Gold.text = Model.Gold.ToString();
        }

        private void LightAni()
        {
            // Registered under the group name that OnHide stops, so the loop ends when the panel
            // hides.
            ManagerMediator.TaskQueueManager.LoopAction(() =>
               {
                   RotateLight(isShineRotate * 15);
                   isShineRotate++;
                   if (isShineRotate >= 4)
                   {
                       isShineRotate = 0;
                   }
               }, 0.5f, false, "LightAni");
        }

        protected override void OnHide()
        {
            base.OnHide();

            ManagerMediator.TaskQueueManager.StopGroup("LightAni");
        }

        private void RotateLight(float angle)
        {
            Light.transform.localEulerAngles = new Vector3(0, 0, angle);
        }

        /// <summary>
        /// 转盘界面
        /// </summary>
        public void TurntableEvent(bool isShow)
        {
            // Ignored while spinning, so the panel can neither close nor re-initialise mid-spin.
            if (Pointer.Spinning)
            {
                return;
            }

            if (isShow)
            {
                // The landing callback receives a zero-based slot index x, mapped back to a
                // template id with x + 1.
                Pointer.Init(x =>
                {
                    var tableData = ManagerMediator.DataManager.GetTableData<TableTemplateBattleZhuanPan>(x + 1);

                    if (tableData == null)
                    {
                        return;
                    }

                    // Item id 2 takes the red-packet route, reporting the amounts stored by
                    // StartLottery; every other item opens the reward popup with its item id and
                    // count.
                    if (tableData.ItemId == 2)
                    {
                        RedPacketManager.Instance.SetPlayerMoney(_total);
                        RedPacketManager.Instance.ShowHaveOpen(_money);
                        Singleton<BattleSignalManager>.Instance.ViewSignalManager.BrickRedPackGainSignal.Dispatch();
                    }
                    else
                    {
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                        {
                            UIName = UIDefine.Name.BattleGetSomethingSuccess,
                            ShowParams = new object[] { tableData.ItemId, tableData.Count }
                        });
                    }

                    // Re-enables the start button once the prize has been handed out.
                    RefreshTruntableState(true);

                });
                RefreshTruntableState(true);
            }
            else
            {
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                Model.RestartCheckRedPackageTime();
            }
        }

        public void StartTurntableEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

            // In debug builds a spin is allowed even when no free spins remain.
            if (Model.RemainTimesTurntable > 0 || Debug.isDebugBuild)
            {
                Reward();
            }
            else if (IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, "", "");
            }
            else
            {
                // When no video is ready, a reload is requested and this press does nothing else,
                // so the player has to press again.
                IdiomSDKManager.reloadVideo();
            }
        }

        private void ShowVideoSuccess()
        {
            AllSDKManager.RewardReport("rewardSuccess", "zhuanpan");
            Reward();
        }

        private void Reward()
        {
            Model.RemainTimesTurntable--;
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.TurnTableSignal.Dispatch();
            Model.TurntableTimes++;
            Model.SaveData();

            // Every third counted spin (TurntableTimes 3, 6, 9 and so on) marks the models as
            // waiting and asks RedPacketManager to open a red packet instead of spinning at once,
            // provided a manager exists and reports cash available.
            if (Model.TurntableTimes % 3 == 0 && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash)
            {
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
                Singleton<BattleModel>.Instance.IsTurnGetRed = true;
                RedPacketManager.Instance.OpenRedPacket();
            }
            else
            {
                StartLottery();
            }
        }

        public void StartLottery(float moeny = 0, float total = 0)
        {
            int targetAngle = 3;
            int index = 0;
            // A zero amount means a normal spin whose slot the model picks. A nonzero amount
            // forces the slot: 0.5 or more lands on index 1, and anything lower (e.g. 0.3) lands
            // on index 5.
            if (moeny == 0)
            {
                index = Model.GetTurntableIndex();
            }
            else
            {
                _money = moeny;
                _total = total;

                if (moeny >= 0.5f)
                {
                    index = 1;
                }
                else
                {
                    index = 5;
                }
            }

            int count = ManagerMediator.DataManager.GetTableRowCount<TableTemplateBattleZhuanPan>();
            Pointer.StartTurn(targetAngle, index, count);
            // The start button stops taking raycasts until the landing callback runs.
            RefreshTruntableState(false);
        }

        private void ShowVideoFail()
        {
        }

        private void RefreshTruntableState(bool isCanClick)
        {
            bool isUnReward = Model.RemainTimesTurntable > 0;
            GameObjectHelper.SetActiveSilent(Free, isUnReward);
            GameObjectHelper.SetActiveSilent(Video, !isUnReward);
            StartTurnIcon.raycastTarget = isCanClick;

            // Claimable when completed groups of spins exceed claims already made. With a group
            // size of 5, 12 spins and 1 claim give 12 / 5 = 2 > 1, so the claim button shows and
            // the bar stays full.
            bool isCanLingQu = Model.TurntableTimes / _config.Extra_Box_Luck_Draw_NUM > Model.TurntableRewardTimes;

            //当前转盘次数
            int currTurnTimes = Model.TurntableTimes % _config.Extra_Box_Luck_Draw_NUM;
            GameObjectHelper.SetActiveSilent(Tip.gameObject, !isCanLingQu);

            if (isCanLingQu)
            {
                Progress.fillAmount = 1;
            }
            else
            {
                Tip.text = ManagerMediator.TextDict.GetString(TextDictType.TurnTip, _config.Extra_Box_Luck_Draw_NUM - currTurnTimes);
                // Otherwise the bar shows progress within the current group: 12 % 5 = 2 gives 0.4,
                // and the tip reports 3 spins still to go.
                Progress.fillAmount = (float)(Model.TurntableTimes % _config.Extra_Box_Luck_Draw_NUM) / (float)_config.Extra_Box_Luck_Draw_NUM;
            }

            GameObjectHelper.SetActiveSilent(LingQu.gameObject, isCanLingQu);
            GameObjectHelper.SetActiveSilent(UnLingQu.gameObject, !isCanLingQu);
        }

        public void LingQuEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.BattleGetSomethingSuccess,
                ShowParams = new object[] { 1, (float)_config.Extra_Box_Reward_Gold }
            });
            // The claim count rises by one per press, so a backlog of several completed groups
            // takes several presses to clear.
            Model.TurntableRewardTimes++;
            RefreshTruntableState(true);
            SetGold();
        }
    }
}
