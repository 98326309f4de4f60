/*
 * Drives the phone-chip activity panel. InitAfterShow fills the wheel slots and sign-in days from
 * tables and readies the wheel. StartTurntableEvent locks the start button and asks the server for
 * a draw, StartLottery receives the result and spins Pointer to the drawn slot, and OnTurnEnd
 * credits chips, shows the reward and unlocks the button. Watching a video adds a draw, and
 * sign-in is checked against Model.phoneSignMs. _drawNum carries the drawn amount from
 * StartLottery to OnTurnEnd, and Pointer.Spinning blocks closing and new draws while the wheel
 * turns.
 */
using com.bribevex.Activity;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Activity
{
    /// <summary>
    /// 手机碎片抽奖界面：手机每日签到、转盘抽奖（抽中哪一格由服务器下发）、看视频增加抽奖次数、碎片兑换和攻略
    /// </summary>
    public class ChipMainUIView : ActivityBaseUIView
    {
        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Quit;

        [AutoUIInject("Panel/Matters/MatterIconView?/Icon", 0, 8)]
        public Image[] Icons;

        [AutoUIInject("Panel/Matters/MatterIconView?/Name", 0, 8)]
        public Text[] Names;

        [AutoUIInject("Panel/Pointer")]
        public ZhuanPanControl Pointer;

        [AutoUIInject("Panel/StartTurn")]
        public EventTriggerListener StartTurn;

        [AutoUIInject("Panel/StartTurn")]
        public Image StartTurnIcon;

        [AutoUIInject("Panel/Times/Value")]
        public Text ChouJiangTimes;

        [AutoUIInject("Panel/ShiPinVideo")]
        public EventTriggerListener ShiPinVideo;

        [AutoUIInject("Panel/PhoneChip/Value")]
        public Text PhoneChip;

        [AutoUIInject("Panel/PhoneChip/DuiHuan")]
        public EventTriggerListener DuiHuan;

        [AutoUIInject("Panel/PhoneChip/Address")]
        public EventTriggerListener Address;

        [AutoUIInject("Panel/RedChip/Value")]
        public Text RedChip;

        [AutoUIInject("Panel/RedChip/DuiHuan")]
        public EventTriggerListener RedDuiHuan;

        [AutoUIInject("Panel/DailySign/QianDao")]
        public EventTriggerListener DailySignQianDao;

        [AutoUIInject("Panel/DailySign/QianDao/Text")]
        public Text DailySignQianDaoText;

        [AutoUIInject("Panel/DailySign/Days/Day?/Icon", 1, 7)]
        public Image[] SignIcons;

        [AutoUIInject("Panel/DailySign/Days/Day?/Day", 1, 7)]
        public Text[] SignDays;

        [AutoUIInject("Panel/DailySign/Days/Day?/Num", 1, 7)]
        public Text[] SignNums;

        [AutoUIInject("Panel/DailySign/Days/Day?/Signed", 1, 7)]
        public GameObject[] SignedMarks;

        [AutoUIInject("Panel/GuiZe")]
        public EventTriggerListener GuiZe;

        [AutoUIInject("GongLue")]
        public GameObject GongLue;

        [AutoUIInject("GongLue/Close")]
        public EventTriggerListener GongLueClose;

        /// <summary>
        /// 每次抽奖转盘匀速转的圈数
        /// </summary>
        private const int CircleCount = 3;

        /// <summary>
        /// 本次抽中的数量
        /// </summary>
        private int _drawNum;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            GongLue.SetActiveSilent(false);

            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplatePhoneDrawShow>(tableRow =>
            {
                // Table ids start at 1 while slot arrays start at 0, so TemplateId 1 fills slot 0.
                // A row whose index falls outside an array it writes to, such as id 0 or one past
                // the last slot, is skipped rather than throwing.
                var index = tableRow.TemplateId - 1;
                if (index < 0 || index >= Icons.Length || index >= Names.Length)
                {
                    return;
                }
                RSpriteLoader.SetSprite(Icons[index], tableRow.Icon);
                LanguageManager.SetText(Names[index], tableRow.Name);
            });

            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplatePhoneSign>(tableRow =>
            {
                var index = tableRow.TemplateId - 1;
                // SignedMarks is not checked here because this loop never writes to it;
                // RefreshDaily sets those marks.
                if (index < 0 || index >= SignIcons.Length || index >= SignDays.Length || index >= SignNums.Length)
                {
                    return;
                }
                RSpriteLoader.SetSprite(SignIcons[index], tableRow.Icon);
                LanguageManager.SetText(SignDays[index], tableRow.Day);
                SignNums[index].text = tableRow.Num.ToString();
            });

            // TurntableEvent(true) hands OnTurnEnd to Pointer.Init and enables the start button,
            // and then the sign-in marks and chip counts are drawn from the model.
            TurntableEvent(true);
            RefreshDaily(Model.phoneSignDay);
        }

        /// <summary>
        /// 打开时初始化转盘，关闭时关掉界面（转盘转动中不响应）
        /// </summary>
        public void TurntableEvent(bool isShow)
        {
            // While the wheel spins, both opening and closing are ignored, so the panel cannot be
            // closed mid-spin.
            if (Pointer.Spinning)
            {
                return;
            }

            if (isShow)
            {
                Pointer.Init(OnTurnEnd);
                RefreshTurntableState(true);
            }
            else
            {
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            }
        }

        /// <summary>
        /// 手机每日签到：今天已签过则提示，否则向服务器签到
        /// </summary>
        public void DailySignQianDaoEvent()
        {
            if (ManagerMediator.SystemTimeManager.IsToday(Model.phoneSignMs))
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketSIgnToday));
                return;
            }
            ChipHandleMessage.SendPhoneSignMsg();
        }

        /// <summary>
        /// 开始抽奖：还有抽奖次数时向服务器请求抽奖，结果到达后转盘开始转
        /// </summary>
        public void StartTurntableEvent()
        {
            // The click sound plays even when the tap is then refused.
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (Pointer.Spinning)
            {
                return;
            }
            if (Model.HaveChouJiangTimes <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.ReachMaxReceiveCount));
                return;
            }
            // The start image stops taking raycasts before the request goes out, so repeated taps
            // while waiting for the reply cannot send a second draw. StartLottery and OnTurnEnd
            // decide when it is enabled again.
            RefreshTurntableState(false);
            ChipHandleMessage.SendPhoneDrawMsg();
        }

        /// <summary>
        /// 看视频增加一次抽奖机会
        /// </summary>
        public void MoreChouJiangVideoEvent()
        {
            if (!Model.IsHaveVideoCount())
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.ReachMaxReceiveCount));
                return;
            }

            // When no video is loaded, this only requests a reload; no draw is added and the
            // player has to tap again.
            if (IdiomSDKManager.isVideoReady())
            {
                IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, "", "");
            }
            else
            {
                IdiomSDKManager.reloadVideo();
            }
        }

        private void ShowVideoSuccess()
        {
            AllSDKManager.RewardReport("rewardSuccess", "phoneChouJiang");
            Singleton<ImportedActivityModel>.Instance.gameDetailData.TotalAdsWatched++;
            Singleton<ImportedActivityModel>.Instance.SaveData();
            // The model is updated and saved before the refresh, so the draw count and video
            // button reflect this reward.
            Model.ShowVideoCount++;
            Model.LastGetChouJiangTime = ManagerMediator.SystemTimeManager.ServerTime;
            Model.SetChouJiangNums();
            Model.SaveData();
            // Passing !Pointer.Spinning keeps the start button locked if the reward arrives while
            // the wheel is still turning.
            RefreshTurntableState(!Pointer.Spinning);
        }

        private void ShowVideoFail()
        {
        }

        /// <summary>
        /// 签到后刷新签到天数
        /// </summary>
        public void RefreshDaily(int day)
        {
            // The first day marks are shown and the rest are hidden: with day 3, marks 0, 1 and 2
            // appear.
            for (int i = 0; i < SignedMarks.Length; i++)
            {
                SignedMarks[i].SetActiveSilent(i < day);
            }
            // The button caption follows whether phoneSignMs falls on today, not the day argument.
            bool isSignToday = ManagerMediator.SystemTimeManager.IsToday(Model.phoneSignMs);
            DailySignQianDaoText.text = ManagerMediator.TextDict.GetString(isSignToday ? TextDictType.MyRedPacketYiQianDao : TextDictType.MyRedPacketQianDao);
            RefreshChip();
        }

        /// <summary>
        /// 服务器下发抽奖结果：记下这次抽奖，转盘转到抽中的格子
        /// </summary>
        public void StartLottery(GCPhoneDraw phoneDraw)
        {
            // The amount is held until the wheel stops, because OnTurnEnd credits it only after
            // the animation.
            _drawNum = phoneDraw.num;
            Model.phoneDrawCount++;
            Model.LastGetChouJiangTime = ManagerMediator.SystemTimeManager.ServerTime;
            // The draw is counted and saved as soon as the server replies, so the saved model
            // shows the spent draw while the wheel is still turning.
            Model.SetChouJiangNums();
            Model.SaveData();

            var count = ManagerMediator.DataManager.GetTableRowCount<TableTemplatePhoneDrawShow>();
            // Server ids start at 1, so id 1 is passed as slot 0, with the table's row count as
            // the number of slots.
            Pointer.StartTurn(CircleCount, phoneDraw.id - 1, count);
            // This locks the start button again, since a video reward during the wait may have
            // unlocked it.
            RefreshTurntableState(false);
        }

        /// <summary>
        /// 转盘停下：碎片记入活动模型，展示抽中的物品
        /// </summary>
        private void OnTurnEnd(int index)
        {
            // Adding 1 turns the slot index back into a TemplateId. A missing row skips the reward
            // but still clears the amount and unlocks the wheel.
            var tableRow = ManagerMediator.DataManager.GetTableData<TableTemplatePhoneDrawShow>(index + 1);
            if (tableRow != null)
            {
                // Only phone and red-packet chips are added to the local model; other item types
                // are only shown in the reward panel.
                if (tableRow.ItemType == ItemType.PHONE_CHIP || tableRow.ItemType == ItemType.RED_PACK_CHIP)
                {
                    Model.AddItem(tableRow.ItemType, _drawNum);
                }
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                {
                    UIName = UIDefine.Name.BallGetSomethingSuccess,
                    ShowParams = new object[] { (int)tableRow.ItemType, (float)_drawNum }
                });
            }
            _drawNum = 0;
            RefreshChip();
            RefreshTurntableState(true);
        }

        private void RefreshChip()
        {
            PhoneChip.text = Model.PhoneChip.ToString();
            RedChip.text = Model.RedChip.ToString();
        }

        private void RefreshTurntableState(bool isCanClick)
        {
            // Turning off raycasts on the start image is what blocks its taps, and the count text
            // and video button are refreshed from the model on every call.
            StartTurnIcon.raycastTarget = isCanClick;
            ChouJiangTimes.text = Model.HaveChouJiangTimes.ToString();
            ShiPinVideo.gameObject.SetActiveSilent(Model.IsHaveVideoCount());
        }
    }
}
