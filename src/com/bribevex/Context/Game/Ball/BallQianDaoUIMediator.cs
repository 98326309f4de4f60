/*
 * Shows a seven-day sign-in panel and pays out the reward for the day just signed. The mediator
 * pairs the close and sign-in buttons with their actions when registered and drops them when
 * removed. On each show, the view asks BallModel whether today can still be signed and paints each
 * day cell as signed or not. Pressing sign-in while it is open grants the reward at once in debug
 * builds, and otherwise only through a rewarded video's success callback. The reward records the
 * sign-in, greys the button, and then opens either a red packet or the item-won panel, depending
 * on the day number.
 */
using System;
using System.Collections.Generic;

using com.bribevex.Common;
using com.bribevex.ChannelSDK;

using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;

using com.bribevex.Context.UI;

using strange.extensions.context.api;

using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Ball
{
    public class BallQianDaoUIMediator : BallBaseUIMediator
    {
        [Inject] public BallQianDaoUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // Each button listener is paired with the action to run for it. The table is filled
            // before base.OnRegister runs and is set back to null in OnRemove.
            ViewEventTriggerActions = new()
            {
                {
                    View.Quit, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                {View.btnQianDao, View.QianDaoEvent},
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }

    public class BallQianDaoUIView: BallBaseUIView
    {
        [AutoUIInject("Close")]
        public EventTriggerListener Quit;
        [AutoUIInject("QianDao")]
        public EventTriggerListener btnQianDao;
        [AutoUIInject("QianDao")]
        public Image img_QianDao;
        [AutoUIInject("QianDao/text")]
        public Text txt_QianDao;

        /// <summary>
        /// Seven day cells. The code below indexes them by day - 1, so cell i stands for day i + 1.
        /// </summary>
        [AutoUIInject("Panel/Items/IdiomQianDaoElementView (?)", 0, 7)]
        public IdiomQianDaoElementView[] qiandaoDayViews;

        /// <summary>
        /// Time taken when the panel is shown and passed to BallModel for both the can-sign check
        /// and SignIn. It is taken again after signing.
        /// </summary>
        DateTime now;
        /// <summary>
        /// True while today's sign-in is still open. It gates QianDaoEvent and QianDaoReward, and
        /// it drives the button's grey state, its label and the red-point signal.
        /// </summary>
        bool canQian;

        /// <summary>
        /// Per-day reward item ids, indexed by day - 1. The entries for days 3 and 5 are never
        /// read, because the switch sends those days to a red packet.
        /// </summary>
        List<int> redwardIds = new() { 1, 1, 0, 1, 0, 1, 0 };

        /// <summary>
        /// Per-day reward amounts, paired with redwardIds by the same index. Day 4, for example,
        /// passes id 1 with 500.
        /// </summary>
        List<float> redwardCounts = new() {300, 300, 0, 500, 0, 600, 0};

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            now = DateTime.Now;
            // The result tells whether today can still be signed. InitElements reads it, so it
            // must be set first.
            canQian = Singleton<BallModel>.Instance.InitSignData(now);
            InitElements();
        }

        void InitElements()
        {
            int signNum = Singleton<BallModel>.Instance.GetSignNum();
            for (int i = 0; i < qiandaoDayViews.Length; ++i)
            {
                var elementView = qiandaoDayViews[i];
                // Days up to the signed count are marked done. With signNum 2, cells 0 and 1 show
                // as signed and cells 2 to 6 as not signed.
                if (i + 1 <= signNum)
                {
                    elementView.SignedState();
                }
                else
                {
                    elementView.NotSignState();
                }
            }
            RectTransformHelper.MakeGrey(img_QianDao.rectTransform, !canQian);
            txt_QianDao.text = canQian ? ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketQianDao)
                                        : ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketYiQianDao);

            // Tells listeners whether the sign-in red point should show, matching canQian.
            SignalManager.ViewSignalManager.SetSignInRedPointSignal.Dispatch(canQian);
        }
        
        public void QianDaoEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (canQian)
            {
                // Triggers a red-packet check when no red cash is flagged yet. The day 7 branch
                // reads that flag.
                if(!RedPacketManager.Instance.isHaveRedCash)
                {
                    RedPacketManager.Instance.CheckRedPacket();
                }
                // Debug builds skip the video and grant the reward at once.
                if (Debug.isDebugBuild)
                {
                    QianDaoReward();
                    return;
                }
                // With no video ready, a reload is requested and nothing is granted, so the player
                // has to press again.
                if (IdiomSDKManager.isVideoReady())
                {
                    IdiomSDKManager.ShowVideo(showVideoSuccess, showVideoFail);
                }
                else
                {
                    IdiomSDKManager.reloadVideo();
                }
            }
        }

        void showVideoFail()
        {
            Debug.Log("====没有全屏视频广告====");
        }

        void showVideoSuccess()
        {
            AllSDKManager.RewardReport("rewardSuccess" , "QianDao");
            QianDaoReward();
        }


        void QianDaoReward()
        {
            // Checked again because this also runs from the video callback. After the first grant
            // canQian is false, so a repeated call does nothing.
            if (canQian)
            {
                // SignIn returns the day number just signed, counted from 1.
                int day = Singleton<BallModel>.Instance.SignIn(now);
                now = DateTime.Now;
                canQian = false;
                SignalManager.ViewSignalManager.SetSignInRedPointSignal.Dispatch(canQian);

                // Only days within the seven cells are redrawn. A larger day number leaves the
                // cells as they are.
                if (day <= qiandaoDayViews.Length)
                {
                    qiandaoDayViews[day - 1].SignedState();
                }

                txt_QianDao.text = ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketYiQianDao);
                RectTransformHelper.MakeGrey(img_QianDao.rectTransform, true);

                //根据不同的天数给出不同的奖励
                switch (day)
                {
                    // Days 3 and 5 set the wait-for-server flag and IsQianDaoGetRed, then open a
                    // red packet.
                    case 3:
                    case 5:
                        Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
                        Model.IsQianDaoGetRed = true;
                        RedPacketManager.Instance.OpenRedPacket();

                        break;
                    // Day 7 opens a red packet only when the manager exists and holds red cash.
                    // Otherwise it falls to the default branch and shows entry 6 of the reward
                    // lists, which is id 0 with amount 0.
                    case 7 when RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash:
                        Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
                        Model.IsQianDaoGetRed = true;
                        RedPacketManager.Instance.OpenRedPacket();
                        break;
                    // Other days show the item-won panel with the id and amount at index day - 1.
                    // Day 1, for example, passes id 1 and 300.
                    default:
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.BallGetSomethingSuccess,
                            ShowParams = new object[] { redwardIds[day - 1], redwardCounts[day - 1] }
                        });
                        break;
                }
                
            }
        }
    }
}
