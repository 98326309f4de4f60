/*
 * Runs the main plunder screen with three tabs: enemies to attack, entries for players who robbed
 * this one, and the player's own successful plunders. On show it selects the starting tab from
 * parameter 0, builds the menu and resumes the cooldown countdown if one is pending.
 * ToggleClickCallBack sets the header controls for a tab and rebuilds its list; the refresh signal
 * calls it too. Extra tries and a new set of enemies both come after a rewarded video, or straight
 * away in a debug build. An extra try starts a cooldown, during which the add button is hidden.
 */
namespace com.bribevex.Context.Game.RedPacketPlunder
{
    using com.bribevex.ChannelSDK;
    using com.bribevex.Common;
    using com.bribevex.Context.UI;
    using static com.bribevex.Context.UI.OpenUICommand;
    using com.bribevex.nativecode;
    using com.bribevex.SDK.UI;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class RedPacketPlunderMainUIView : RedPacketPlunderBaseUIView
    {
        private int toggleIndex;
        /// <summary>
        /// Holds the tab last chosen in the menu. The countdown and AddTimesCallBack read it to
        /// decide what to show and what to refresh.
        /// </summary>
        private int _curToggleIndex;

        [AutoUIInject("Quit")]
        public EventTriggerListener Quit;
        [AutoUIInject("Menu")]
        public UIMenu Menu;
        [AutoUIInject("Menu/Panel/Panel1/ScrollView")]
        public RedPacketPlunderEnemyPanelScrollView Panel1ScrollView;
        [AutoUIInject("Menu/Panel/Panel2/ScrollView")]
        public RedPacketPlunderRobbedPanelScrollView Panel2ScrollView;
        [AutoUIInject("Menu/Panel/Panel3/ScrollView")]
        public RedPacketPlunderRecordPanelScrollView Panel3ScrollView;

        [AutoUIInject("UpPanel/TimeCD")]
        public GameObject Obj_TimeCD;
        [AutoUIInject("UpPanel/TimeCD/value")]
        public Text Txt_TimeCD;
        [AutoUIInject("UpPanel/Change")]
        public EventTriggerListener Btn_Change;
        [AutoUIInject("UpPanel/Times")]
        public GameObject Obj_Times;
        [AutoUIInject("UpPanel/Times/Value")]
        public Text Txt_Times;
        [AutoUIInject("UpPanel/Times_Success")]
        public GameObject Obj_Times_Success;
        [AutoUIInject("UpPanel/Times_Success/Value")]
        public Text Txt_Times_Success;
        [AutoUIInject("UpPanel/Btn_Add")]
        public EventTriggerListener Btn_Add;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // The notice mediator passes 1 here to open on the robbed tab; with no parameter the
            // enemy tab is used.
            this.toggleIndex = base.ShowParams.GetParam<int>(0, 0);
            IdiomSDKManager.showBannerAdRect();
            this.Menu.Init(3, delegate (GameObject curGameObject, int curToggleIndex) {
                this._curToggleIndex = curToggleIndex;
                this.ToggleClickCallBack(curToggleIndex);
            }, this.toggleIndex, new Func<int, bool>(this.ClickPreFunc));
            // An end time above zero means a cooldown on extra tries is still running, for example
            // after the view was closed and reopened.
            if (base.Model.RecoverRedPacketPlunderAddTimesEndTime > 0L)
            {
                this.TimeCD();
            }
            this.SetSuccessTimes();
            this.SetTimes();
        }

        public void SetSuccessTimes()
        {
            LanguageManager.SetText(this.Txt_Times_Success, Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRecordDictionary.Count.ToString());
        }

        public void SetTimes()
        {
            this.Txt_Times.text = base.Model.RemainTimesRedPacketPlunder.ToString();
        }

        public void OpenNoticePanel(int index)
        {
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.RedPacketPlunderNotice });
        }

        /// <summary>
        /// Counters are refreshed before the switch so they reflect any battle that just finished.
        /// Tabs 0 and 1 show remaining tries and the add controls; tab 2 shows the success count
        /// instead.
        /// </summary>
        public void ToggleClickCallBack(int toggleIndex)
        {
            this.SetTimes();
            this.SetSuccessTimes();
            switch (toggleIndex)
            {
                case 0:
                    this.Btn_Change.gameObject.SetActive(true);
                    this.Obj_Times.SetActive(true);
                    this.Obj_Times_Success.SetActive(false);
                    this.Obj_TimeCD.SetActive(base.Model.RecoverRedPacketPlunderAddTimesEndTime > 0L);
                    this.Btn_Add.gameObject.SetActive(true);
                    this.Panel1ScrollView.Init();
                    break;

                case 1:
                    // The working list is rebuilt from the model on every visit and sorted by Time
                    // in descending order (the comparison is negated), so the newest robbery comes
                    // first.
                    Singleton<RedPacketPlunderModel>.Instance.CurRedPacketPlunderRobbedData.Clear();
                    for (int i = 0; i < Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRobbedDictionary.Count; i++)
                    {
                        Singleton<RedPacketPlunderModel>.Instance.CurRedPacketPlunderRobbedData.Add(Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRobbedDictionary[i]);
                    }
                    Singleton<RedPacketPlunderModel>.Instance.CurRedPacketPlunderRobbedData.Sort((x, y) => - x.Time.CompareTo(y.Time));
                    this.Btn_Change.gameObject.SetActive(false);
                    this.Obj_Times.SetActive(true);
                    this.Obj_Times_Success.SetActive(false);
                    this.Obj_TimeCD.SetActive(base.Model.RecoverRedPacketPlunderAddTimesEndTime > 0L);
                    this.Btn_Add.gameObject.SetActive(true);
                    this.Panel2ScrollView.Init();
                    break;

                case 2:
                    this.Btn_Change.gameObject.SetActive(false);
                    this.Obj_Times.SetActive(false);
                    this.Obj_Times_Success.SetActive(true);
                    this.Obj_TimeCD.SetActive(false);
                    this.Btn_Add.gameObject.SetActive(false);
                    this.Panel3ScrollView.Init();
                    break;
            }
        }

        /// <summary>
        /// Registers a per-tick callback under a fixed key, starting from the remaining cooldown
        /// time. At zero it unregisters itself, clears and saves the end time, and lets the add
        /// button return except on tab 2. Until then it shows the formatted time and keeps the add
        /// button hidden.
        /// </summary>
        public void TimeCD()
        {
            Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("RedPacketPlunderTimeCD", (float) Singleton<RedPacketPlunderModel>.Instance.RemainRecoverRedPacketPlunderAddTimesTime, delegate (int pTime) {
                if (pTime <= 0)
                {
                    Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("RedPacketPlunderTimeCD");
                    base.Model.RecoverRedPacketPlunderAddTimesEndTime = 0L;
                    base.Model.SaveData();
                    // The timer can outlive the view. Unity's overloaded null check lets a tick
                    // after the view is destroyed skip the UI work while the model is still
                    // updated.
                    if (this.Obj_TimeCD != null)
                    {
                        this.Obj_TimeCD.SetActive(false);
                        this.Btn_Add.gameObject.SetActive(this._curToggleIndex != 2);
                    }
                }
                else if (this.Txt_TimeCD != null)
                {
                    LanguageManager.SetText(this.Txt_TimeCD, SystemTimeManager.GetTimeHourMinuteSecondFormat(pTime));
                    this.Obj_TimeCD.SetActive(this._curToggleIndex != 2);
                    this.Btn_Add.gameObject.SetActive(false);
                }
            });
        }

        /// <summary>
        /// Grants a try directly when the native layer reports debug. Otherwise it shows a rewarded
        /// video whose completion grants the try. If no video is ready, a reload is requested and
        /// no try is granted.
        /// </summary>
        public void AddTimesEvent()
        {
            if (NativeCodeGlobalInterface.IsDebug())
            {
                this.AddTimesCallBack();
            }
            else if (IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.ShowVideo(new Action(this.AddTimesCallBack), null, "", "");
            }
            else
            {
                IdiomSDKManager.reloadVideo();
            }
        }

        public void AddTimesCallBack()
        {
            if (UnityEngine.Debug.isDebugBuild)
            {
                // In a debug build the cooldown is 0x2710 = 10000 milliseconds, that is 10
                // seconds. Otherwise the configured seconds are multiplied by 1000, so 600 puts
                // the end 600000 ahead of server time.
                base.Model.RecoverRedPacketPlunderAddTimesEndTime = ManagerMediator.SystemTimeManager.ServerTime + 0x2710L;
            }
            else
            {
                base.Model.RecoverRedPacketPlunderAddTimesEndTime = ManagerMediator.SystemTimeManager.ServerTime + (ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.RED_PACKET_ADD_CD_TIME * 0x3e8L);
            }
            ManagerMediator.TaskQueueManager.DelayAction(delegate {
                this.TimeCD();
            }, 0.1f, null);
            // Adds one try, saves, and redraws the current tab so its counters and controls pick
            // up the new try and the running cooldown.
            Singleton<RedPacketPlunderModel>.Instance.RemainTimesRedPacketPlunder++;
            Singleton<RedPacketPlunderModel>.Instance.SaveData();
            Singleton<RedPacketPlunderSignalManager>.Instance.ViewSignalManager.RefreshHongBaoQiangDuoInfoSignal.Dispatch(this._curToggleIndex);
        }

        public void ChangeEvent()
        {
            if (NativeCodeGlobalInterface.IsDebug())
            {
                this.ChangeCallBack();
            }
            else if (IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.ShowVideo(new Action(this.ChangeCallBack), null, "", "");
            }
            else
            {
                IdiomSDKManager.reloadVideo();
            }
        }

        /// <summary>
        /// Draws a new set of enemies in the model and rebuilds the enemy tab from it.
        /// </summary>
        public void ChangeCallBack()
        {
            Singleton<RedPacketPlunderModel>.Instance.RandomHongBaoEnemyData();
            this.ToggleClickCallBack(0);
        }

        /// <summary>
        /// Every tab switch is allowed.
        /// </summary>
        public bool ClickPreFunc(int toggleIndex)
        {
            return true;
        }
    }
}
