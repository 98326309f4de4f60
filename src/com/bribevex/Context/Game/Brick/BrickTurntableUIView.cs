/*
 * Drives a prize wheel panel. Opening it builds the slot icons and labels from the wheel table,
 * starts a blinking light loop and wires the pointer's end-of-spin callback. A spin is paid for
 * with a free turn from the model, or otherwise with a rewarded video, and then rolls either a
 * normal slot or a red packet. While the pointer spins the start button stops taking clicks. A
 * progress bar counts spins toward an extra gold box that can be claimed every
 * Extra_Box_Luck_Draw_NUM spins.
 */
using com.bribevex.SDK;
using UnityEngine;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using UnityEngine.UI;
using strange.extensions.command.impl;
using System;
using System.Text;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.Context.UI;
using strange.extensions.mediation.impl;

namespace com.bribevex.Context.Game.Brick
{
    [Obsolete("已经被TurntableUIView合并")]
    public class BrickTurntableUIView : BrickBaseUIView
    {
#pragma warning disable 0649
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
        public BrickZhuanPanControl Pointer;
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
#pragma warning restore 0649
        /// <summary>
        /// Step counter for the light, cycling 0 to 3.
        /// </summary>
        private int isShineRotate;
        BrickConstantsConfig _config;

        /// <summary>
        /// Red packet amount and player total, passed in by StartLottery and read by the pointer
        /// callback when the red packet slot is hit.
        /// </summary>
        float _money;
        float _total;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            _config = ManagerMediator.ConfigManager.BrickConstantsConfig;
            TurntableEvent(true);
            LightAni();
            SetGold();

            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateSquareZhuanPan>(tableRow =>
            {
                // TemplateId is 1-based, so row 1 fills slot 0; ids must stay within the bounds of
                // the Icons and Names arrays.
                var index = tableRow.TemplateId - 1;
                var tableItem = ManagerMediator.DataManager.GetTableData<TableTemplateSquareItem>(tableRow.ItemId);
                if (tableItem == null) return;
                // Slot 5 keeps the icon it already has and only gets its count label.
                if (index != 5)
                    RSpriteLoader.SetSprite(Icons[index], tableItem.SpriteId);
                LanguageManager.SetText(Names[index], tableRow.Count.ToString());
            });
        }

        public void SetGold()
        {
            Gold.text = Model.Gold.ToString();
        }

        private void LightAni()
        {
            // Runs every 0.5 s and sets the light to 0, 15, 30 and 45 degrees in turn before
            // wrapping. It is registered under the "LightAni" group so OnHide can stop it.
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
            Light.transform.localEulerAngles = new Vector3(0f, 0f, angle);
        }

        public void TurntableEvent(bool isShow)
        {
            // Ignores the call while the wheel is turning, so the panel can't be re-initialised or
            // closed mid-spin.
            if (Pointer.Spinning) return;

            if (isShow)
            {
                // The pointer reports the 0-based slot it stopped on, so the table row is index +
                // 1.
                Pointer.Init((index) =>
                {
                    var table = ManagerMediator.DataManager.GetTableData<TableTemplateSquareZhuanPan>(index + 1);
                    if (table == null) return;
                    // Item 2 is the red packet slot; it reports the _money and _total stored by
                    // StartLottery rather than a table amount.
                    if (table.ItemId == 2)
                    {
                        RedPacketManager.Instance.SetPlayerMoney(_total);
                        RedPacketManager.Instance.ShowHaveOpen(_money);
                        BrickSignalManager.Instance.ViewSignalManager.BrickRedPackGainSignal.Dispatch();
                    }
                    else
                    {
                        UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                        {
                            UIName = UIDefine.Name.BrickGetSomethingSuccess,
                            ShowParams = new object[]
                            {
                        table.ItemId,
                        table.Count,
                            }
                        });
                    }
                    // Turns the start button back on after any result.
                    RefreshTruntableState(true);
                });

                RefreshTruntableState(true);
            }
            else
            {
                // Closing also restarts the model's red package timer.
                UISignalManager.Instance.CloseUISignal.Dispatch(UIName);
                Model.RestartCheckRedPackageTime();
            }
        }

        public void StartTurntableEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

            // In debug builds a spin is allowed even with no free turns left.
            if (Model.RemainTimesTurntable > 0 || Debug.isDebugBuild)
            {
                Reward();
            }
            else
            {
                if (IdiomSDKManager.isVideoReady())
                {
                    IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, "", "");
                }
                else
                {
                    // If no video is ready this click does nothing but ask for a reload, so the
                    // player has to tap again.
                    IdiomSDKManager.reloadVideo();
                }
            }
        }

        private void ShowVideoSuccess()
        {
            AllSDKManager.RewardReport("rewardSuccess", "zhuanpan");
            Reward();
        }

        private void Reward()
        {
            // The counters change before the spin starts and are saved right away.
            Model.RemainTimesTurntable--;
            BrickSignalManager.Instance.ViewSignalManager.TurnTableSignal.Dispatch();
            Model.TurntableTimes++;
            Model.SaveData();
            //每三次转盘进行一次救济金抽奖
            if (Model.TurntableTimes % 3 == 0 && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash)
            {
                // For this third spin the wheel is not started here; the server wait indicator and
                // the IsTurnGetRed flag stay set while the red packet request runs, and
                // StartLottery takes the resulting amount.
                UIModel.Instance.IsShowWaitServerResponse = true;
                BrickModel.Instance.IsTurnGetRed = true;
                RedPacketManager.Instance.OpenRedPacket();
            }
            else
            {
                StartLottery();
            }
        }

        public void StartLottery(float moeny = 0, float total = 0)
        {
            // Number of full turns and the spin duration handed to the pointer.
            var r = 3;
            var index = 0;
            if (moeny == 0)
            {
                // A zero money means a normal spin, and the model picks the slot.
                index = Model.GetTurntableIndex();
            }
            else
            {
                _money = moeny;
                _total = total;
                // Red packet results choose the slot by amount: 0.6 lands on slot 1 and 0.3 on
                // slot 5.
                if (moeny >= 0.5f)
                {
                    index = 1;
                }
                else
                {
                    index = 5;
                }
            }
            // The row count sets the slot angle, so with 6 rows each slot spans 60 degrees.
            var count = ManagerMediator.DataManager.GetTableRowCount<TableTemplateSquareZhuanPan>();
            Pointer.StartTurn(r, index, count);
            // Blocks clicks on the start button until the end-of-spin callback turns them back on.
            RefreshTruntableState(false);
        }

        private void ShowVideoFail()
        {
        }

        private void RefreshTruntableState(bool isCanClick)
        {
            // Shows the free badge while turns remain and the video badge after that.
            var isFree = Model.RemainTimesTurntable > 0;
            GameObjectHelper.SetActiveSilent(Free, isFree);
            GameObjectHelper.SetActiveSilent(Video, !isFree);
            StartTurnIcon.raycastTarget = isCanClick;

            // Integer division gives how many bonus boxes have been earned. With N = 5, 7 spins
            // and 0 claims: 7 / 5 = 1 > 0, so a box is ready and the bar is full.
            var isRewardTimes = Model.TurntableTimes / _config.Extra_Box_Luck_Draw_NUM > Model.TurntableRewardTimes;
            var remain = Model.TurntableTimes % _config.Extra_Box_Luck_Draw_NUM;
            GameObjectHelper.SetActiveSilent(Tip.gameObject, !isRewardTimes);
            if (isRewardTimes)
            {
                Progress.fillAmount = 1;
            }
            else
            {
                // After one claim at 7 spins, remain = 2, so the tip shows 3 spins left.
                Tip.text = ManagerMediator.TextDict.GetString(TextDictType.TurnTip, (_config.Extra_Box_Luck_Draw_NUM - remain));
                // The same example fills the bar to 2 / 5 = 0.4.
                Progress.fillAmount = (float)(Model.TurntableTimes % _config.Extra_Box_Luck_Draw_NUM) / (float)_config.Extra_Box_Luck_Draw_NUM;
            }
            GameObjectHelper.SetActiveSilent(LingQu.gameObject, isRewardTimes);
            GameObjectHelper.SetActiveSilent(UnLingQu.gameObject, !isRewardTimes);
        }

        public void LingQuEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

            // Opens the reward panel with the arguments 1 and the configured Extra_Box_Reward_Gold
            // amount.
            UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.BrickGetSomethingSuccess,
                ShowParams = new object[]
                {
                    1,
                    (float)_config.Extra_Box_Reward_Gold,
                }
            });
            // Counting the claim makes isRewardTimes false until another N spins are done; SetGold
            // then re-reads Model.Gold.
            Model.TurntableRewardTimes++;
            RefreshTruntableState(true);
            SetGold();
        }
    }
}
