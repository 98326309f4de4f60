/*
 * Lucky wheel panel with a spin button, a gold display and a progress bar toward an extra box
 * reward. The mediator routes button presses to the view and subscribes the view to gold-update
 * and start-lottery signals while registered. A spin uses a free turn if one remains, and in debug
 * builds it always spins; otherwise it needs a rewarded video. Each spin spends a turn and is
 * counted; every third spin opens a red packet when red cash is available, and other spins pick a
 * slot and start the pointer. When the pointer stops, the callback set in TurntableEvent grants
 * the landed slot. Every Extra_Box_Luck_Draw_NUM spins unlock one claim of extra gold.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using EventTriggerListener = com.bribevex.SDK.UI.EventTriggerListener;
using com.bribevex.Context.UI;
using com.bribevex.Activity;
using strange.extensions.context.api;
using com.bribevex.Context.Game.Battle;
using com.bribevex.Context.Game.Brick;
using com.bribevex.Context.Game.MainGame;

namespace com.bribevex.Context.Game.Ball
{
    public class TurntableUIMediator : BallBaseUIMediator
    {
        [Inject] public TurntableUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // SetGold and StartLottery stay subscribed only between OnRegister and OnRemove.
            SignalManager.ViewSignalManager.BallTurnSetGoldSignal.AddListener(View.SetGold);
            SignalManager.ViewSignalManager.BallTurnStartLotterySignal.AddListener(View.StartLottery);
            // The close button and the background mask share one close path,
            // TurntableEvent(false), which refuses while the pointer spins.
            ViewEventTriggerActions = new()
            {
                {
                    View.Quit, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.TurntableEvent(false);
                    }
                },
                {
                    View.Close, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.TurntableEvent(false);
                    }
                },
                {View.StartTurn, View.StartTurntableEvent},
                {View.LingQu, View.LingQuEvent},
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.BallTurnSetGoldSignal.RemoveListener(View.SetGold);
            SignalManager.ViewSignalManager.BallTurnStartLotterySignal.RemoveListener(View.StartLottery);
            ViewEventTriggerActions = null;
        }
    }

    public class TurntableUIView : BallBaseUIView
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

        /// <summary>
        /// Six icon and name slots. A slot's index is the wheel table row's TemplateId minus 1.
        /// </summary>
        [AutoUIInject("Panel/Matters/MatterIconView?/Icon", 0, 6)]
        public Image[] Icons;

        [AutoUIInject("Panel/Matters/MatterIconView?/Name", 0, 6)]
        public Text[] Names;

        [AutoUIInject("Panel/Pointer")]
        public ZhuanPanControl Pointer;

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

        /// <summary>
        /// Step counter for the light animation, cycling from 0 to 3.
        /// </summary>
        private int isShineRotate = 0;
        IdiomConstantsConfig _config;
        /// <summary>
        /// Amount and total passed to StartLottery, kept so that a landing on item 2 can hand them
        /// to the red packet manager.
        /// </summary>
        private float _money = 0;
        private float _total = 0;

        /// <summary>
        /// Whether an extra box claim is pending. RefreshTruntableState sets it and LingQuEvent
        /// reads it.
        /// </summary>
        bool isCanLingQu;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            _config = ManagerMediator.ConfigManager.IdiomConstantsConfig;
            TurntableEvent(true);
            LightAni();

            SetGold();
            // Fills each slot from the wheel table, so TemplateId 1 goes to slot 0 and so on. A
            // row whose item is not found leaves its slot untouched.
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateZhuanPan>((tableRow)=>
            {
                var index = tableRow.TemplateId - 1;
                var item = ManagerMediator.DataManager.GetTableData<TableTemplateItem>(tableRow.ItemId);
                if(item == null)
                {
                    return;
                }

                // Slot 1 always shows the big red packet image instead of its item's sprite.
                RSpriteLoader.SetSprite(Icons[index], index == 1 ? SpriteId.Image_ChouJiang_DaHongBao : item.BigSpriteId);
                // Red packet items show the row's description text, and other items show the
                // count.
                if (item.ItemType == ItemType.RED_PACK)
                {
                    LanguageManager.SetText(Names[index], tableRow.desCrip);
                }
                else
                {
                    LanguageManager.SetText(Names[index], tableRow.Count.ToString());
                }
            });

            RefreshTruntableState(true);
        }

        public void SetGold()
        {
            Gold.text = Model.Gold.ToString();
        }

        void LightAni()
        {
            // Every 0.5 s the light turns to 0, 15, 30, then 45 degrees and starts over. The task
            // runs in group "LightAni", which OnHide stops.
            ManagerMediator.TaskQueueManager.LoopAction(() =>
            {
                RotateLight(isShineRotate * 15);
                isShineRotate++;
                if(isShineRotate >= 4)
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
            Light.transform.localEulerAngles = new Vector3(0f , 0f , angle);
        }

        public void TurntableEvent(bool isShow)
        {
            // Neither showing nor closing is allowed while the pointer spins, so the panel cannot
            // close mid-spin.
            if(Pointer.Spinning)
            {
                return;
            }
            if (isShow)
            {
                // The callback receives a slot index, and the matching table row is index + 1. A
                // missing row grants nothing and also leaves the spin button disabled.
                Pointer.Init((index) =>
                {
                    var row = ManagerMediator.DataManager.GetTableData<TableTemplateZhuanPan>(index + 1);
                    if(row == null)
                    {
                        return;
                    }

                    // Item 2 is paid through the red packet manager with the amount and total kept
                    // by StartLottery. Other items open the item-won panel with the row's item id
                    // and count.
                    if(row.ItemId == 2)
                    {
                        RedPacketManager.Instance.SetPlayerMoney(_total);
                        RedPacketManager.Instance.ShowHaveOpen(_money);
                    }
                    else
                    {
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.BallGetSomethingSuccess,
                            ShowParams = new object[] { row.ItemId, row.Count }
                        });
                    }

                    // Re-enables the spin button once the grant is done.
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
            // A remaining free turn, or any debug build, spins at once without a video.
            if (Model.RemainTimesTurntable > 0 || Debug.isDebugBuild)
            {
                Reward();
                return;
            }
            // When IsAndroidNextVersion is true, the video is skipped and treated as watched.
            if(ConfigManager.AppInfoConfig.IsAndroidNextVersion())
            {
                ShowVideoSuccess();
                return;
            }
            // Otherwise a ready video is shown with ShowVideoSuccess as its reward. With none
            // ready, a reload is requested and the press does nothing more.
            if (IdiomSDKManager.isVideoReady())
            {
                IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail);
            }
            else
            {
                IdiomSDKManager.reloadVideo();
            }
        }

        private void ShowVideoSuccess()
        {
            Singleton<ImportedActivityModel>.Instance.gameDetailData.TotalAdsWatched++;
            AllSDKManager.RewardReport("rewardSuccess", "zhuanpan");
            Reward();
        }

        private void Reward()
        {
            // Spends a turn and tells the four game contexts that the wheel was used.
            Model.RemainTimesTurntable--;
            Singleton<BallSignalManager>.Instance.ViewSignalManager.TurnTableSignal.Dispatch();
            Singleton<BrickSignalManager>.Instance.ViewSignalManager.TurnTableSignal.Dispatch();
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.TurnTableSignal.Dispatch();
            Singleton<MainGameSignalManager>.Instance.ViewSignalManager.TurnTableSignal.Dispatch();
            // TurntableTimes counts all spins and is saved before the red packet decision reads
            // it.
            Model.TurntableTimes++;
            Model.SaveData();
            // Every third spin, such as spins 3, 6 and 9, goes to a red packet when the manager
            // exists and holds red cash. Otherwise the spin picks a slot itself.
            if (Model.TurntableTimes % 3 == 0 && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash)
            {
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
                Singleton<BallModel>.Instance.IsTurnGetRed = true;
                RedPacketManager.Instance.OpenRedPacket();
            }
            else
            {
                StartLottery();
            }
        }

        /// <summary>
        /// With moeny 0 the model picks the slot. A non-zero amount is stored for the payout and
        /// forces slot 1 when it is 0.5 or more and slot 5 when it is below, so 0.3 lands on slot
        /// 5.
        /// </summary>
        public void StartLottery(float moeny = 0, float total = 0)
        {
            int circleCount = 3;//匀速近的圈数
            int index = 0;
            if (moeny == 0)
            {
                index = Model.GetTurntableIndex();
            }
            else
            {
                _money = moeny;
                _total = total;
                if(moeny >= 0.5f)
                {
                    index = 1;
                }else
                {
                    index = 5;
                }
            }
            // The table's row count tells the pointer how many slots the wheel has.
            var count = ManagerMediator.DataManager.GetTableRowCount<TableTemplateZhuanPan>();
            Pointer.StartTurn(circleCount, index, count);
            // The spin button stays disabled until the landing callback refreshes it.
            RefreshTruntableState(false);
        }

        void ShowVideoFail()
        {

        }

        void RefreshTruntableState(bool isCanClick)
        {
            // The free label shows while turns remain, and the video label shows otherwise.
            var isFreeTime = Model.RemainTimesTurntable > 0;
            GameObjectHelper.SetActiveSilent(Free, isFreeTime);
            GameObjectHelper.SetActiveSilent(Video, !isFreeTime);
            StartTurnIcon.raycastTarget = isCanClick;

            // A claim is pending when completed blocks exceed claims made. With
            // Extra_Box_Luck_Draw_NUM 5, 12 spins and 1 claim, 12 / 5 = 2 in integer division, and
            // 2 > 1, so one claim is open.
            isCanLingQu = (Model.TurntableTimes / _config.Extra_Box_Luck_Draw_NUM) > Model.TurntableRewardTimes;
            var value = Model.TurntableTimes % _config.Extra_Box_Luck_Draw_NUM;
            GameObjectHelper.SetActiveSilent(Tip.gameObject , !isCanLingQu);
            if (isCanLingQu)
            {
                Progress.fillAmount = 1f;
            }
            else
            {
                // The tip shows the spins left in the current block, and the bar fills by the
                // spins done in it. With 5 per block and 12 spins, value is 2, so the tip says 3
                // and the bar is 0.4.
                Tip.text = ManagerMediator.TextDict.GetString(TextDictType.TurnTip, _config.Extra_Box_Luck_Draw_NUM - value);
                Progress.fillAmount = (float)(Model.TurntableTimes % _config.Extra_Box_Luck_Draw_NUM) / (float)_config.Extra_Box_Luck_Draw_NUM;
            }
            RectTransformHelper.MakeGrey(LingQu.GetComponent<RectTransform>(), !isCanLingQu);
        }

        public void LingQuEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (isCanLingQu)
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                {
                    UIName = UIDefine.Name.BallGetSomethingSuccess,
                    ShowParams = new object[] { 1, (float)_config.Extra_Box_Reward_Gold }
                });
                // Each press uses one claim. If several blocks are complete, isCanLingQu stays
                // true after the refresh and another press claims again.
                Model.TurntableRewardTimes++;
                RefreshTruntableState(true);
                SetGold();
            }
        }
    }

}
