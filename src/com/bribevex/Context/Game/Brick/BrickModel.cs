/*
 * Keeps the brick game's player state (level, progress, scores, owned and selected balls and
 * tables) in memory and writes every change back to the role record held by UnitySDKManager, then
 * saves it. Gold, items and turntable counters are not stored here but forwarded to the BallModel
 * singleton, so both models read and write the same values. Red-packet pops are driven by a
 * countdown keyed "CheckRedPackageByTime" whose remaining time is kept in LastRedRemainTime, so
 * stopping and restarting resumes it. Level-up rewards go through a FIFO queue of actions that
 * advances only when DoNextAction is called.
 */
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Context.Game.Ball;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickModel : Singleton<BrickModel>, IModelSingleton
    {
        public bool First;
        public int Level;
        public int Stage;
        public int Progress;
        public int CurrentNum;
        public int HighScore;
        public int CurrentScore;
        public List<int> BallDatas;
        public List<int> HaveBall;
        public List<int> HaveTableIcon;
        public int SelectBall;
        public int SelectTableIcon;
        public List<int> HaveTable;
        public int SelectTable;
        public long LastGetRedPacketTime;
        public bool FirstRedPacketIsGet;
        public long LastOperationTime;
        public long LastRedRemainTime;
        public bool IsPopupBigRedPacket;
        public const int EveryLevelMaxRedPacketCount = 2;
        public List<string> UnlockBallCostGold;
        public List<int> UnlockTable;
        public bool IsSuccess;
        public int CloseRedPacketTimes;
        public bool IsEnd;
        public long LastClickRedOpenTime;
        public bool IsNeedShowNative;
        public bool IsTurnGetRed;
        public bool IsLevelUpGetRed;
        /// <summary>
        /// Forwards to BallModel, so reading or writing Gold here changes the value BallModel
        /// saves; the properties below forward the same way.
        /// </summary>
        public int Gold
        {
            get
            {
                return Singleton<BallModel>.Instance.Gold;
            }
            set
            {
                Singleton<BallModel>.Instance.Gold = value;
            }
        }

        public int ColorBall
        {
            get
            {
                return Singleton<BallModel>.Instance.ColorBall;
            }
            set
            {
                Singleton<BallModel>.Instance.ColorBall = value;
            }
        }

        public int Boom
        {
            get
            {
                return Singleton<BallModel>.Instance.Boom;
            }
            set
            {
                Singleton<BallModel>.Instance.Boom = value;
            }
        }

        public long LastTimeTurntable
        {
            get
            {
                return Singleton<BallModel>.Instance.LastTimeTurntable;
            }
            set
            {
                Singleton<BallModel>.Instance.LastTimeTurntable = value;
            }
        }

        public int RemainTimesTurntable
        {
            get
            {
                return Singleton<BallModel>.Instance.RemainTimesTurntable;
            }
            set
            {
                Singleton<BallModel>.Instance.RemainTimesTurntable = value;
            }
        }

        public int TurntableTimes
        {
            get
            {
                return Singleton<BallModel>.Instance.TurntableTimes;
            }
            set
            {
                Singleton<BallModel>.Instance.TurntableTimes = value;
            }
        }
        public int TurntableRewardTimes
        {
            get
            {
                return Singleton<BallModel>.Instance.TurntableRewardTimes;
            }
            set
            {
                Singleton<BallModel>.Instance.TurntableRewardTimes = value;
            }
        }
        public int BallNumsLimit = 30;
        /// <summary>
        /// Red-packet cooldown used by ShowRedPacket; -1 means not yet read from config, and it is
        /// computed once on first use.
        /// </summary>
        private int _redTime = -1;

        public bool bCanChangeTable = true;

        /// <summary>
        /// Loads the saved role first, so that the daily observer and later saves start from
        /// restored values.
        /// </summary>
        public void Init()
        {
            LoadData();
            // Registers SaveData with the daily refresh manager's zero observer, so state is
            // written again when that callback fires.
            ManagerMediator.DailyRefreshTimeManager.AddZeroObserver(() => SaveData());
            // The four clips below are played while the Short audio set is muted, and the mute is
            // lifted only after them, so they play without being heard.
            ManagerMediator.AudioManager.SetMute(SDK.Audio.AudioManager.AudioSetType.Short, true);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Cursor);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Balloon);
            ManagerMediator.AudioManager.SetMute(SDK.Audio.AudioManager.AudioSetType.Short, false);
        }

        public void Clear()
        {

        }

        /// <summary>
        /// Parses the comma-separated config strings; UnlockBallCostGold stays as strings, while
        /// UnlockTable gets a leading 0 for table index 0 followed by the parsed costs, e.g.
        /// "100,200" gives [0, 100, 200].
        /// </summary>
        public void OnLoadData()
        {
            UnlockBallCostGold = ManagerMediator.ConfigManager.BrickConstantsConfig.UnlockBallCostGold.Split(',').ToList();
            var list = ManagerMediator.ConfigManager.BrickConstantsConfig.UnlockTable.Split(',').ToList();
            UnlockTable = new List<int>();
            // Runs list.Count + 1 times: the first pass adds the 0 entry and each later pass i
            // reads element i-1.
            for(var i=0;i<=list.Count;i++)
            {
                if (i == 0)
                {
                    UnlockTable.Add(0);
                }
                else
                {
                    UnlockTable.Add(list[i-1].ToInt());
                }
            }

        }

        public void OnHumanLoginBefore()
        {

        }

        public void OnHumanLogin()
        {
        }

        public void OnHumanLoginAfter()
        {
        }

        public void AfterEnterHallScene()
        {
            
        }
        

        public void Tick(float deltaTimeInSecond)
        {
        }

        /// <summary>
        /// Copies the role record into the fields, clamping values so a new or empty record still
        /// yields a playable state.
        /// </summary>
        public void LoadData()
        {
            ManagerMediator.BrickGameRecord.RoleId = 2;
            var role = UnitySDKManager.Instance.BrickGameRecord.Role;
            // Level and Stage are at least 1 and CurrentNum at least 6, so a stored 0 loads as 1,
            // 1 and 6.
            Level = Math.Max(1, role.Level);
            Stage = Math.Max(1, role.Stage);
            Progress = role.Progress;
            CurrentScore = role.CurrentScore;
            CurrentNum = Math.Max(6, role.CurrentNum);
            HighScore = role.HighScore;
            BallDatas = role.BallDatas;
            HaveBall = role.HaveBall;
            HaveTableIcon = role.HaveTableIcon;
            SelectBall = role.SelectBall;
            SelectTableIcon = role.SelectTableIcon;
            FirstRedPacketIsGet = role.FirstRedPacketIsGet;
            HaveTable = role.HaveTable;
            SelectTable = role.SelectTable;
            First = role.First;
            // On the first run the stored BallDatas is ignored and replaced with a fixed
            // seven-entry starting list.
            if (First)
            {
                BallDatas = new List<int>() { 1, 0,-629, 0, 0, 0, 0, };
            }
        }

        /// <summary>
        /// Sets IsNeedShowNative before anything else; if the ad is not ready it is loaded, and the
        /// callback shows it only if the flag is still set then, so clearing the flag before
        /// loading ends keeps the ad hidden.
        /// </summary>
        public void ShowNative(int posy)
        {
            IsNeedShowNative = true;
            if (IdiomSDKManager.readyNative())
            {
                IdiomSDKManager.isShowNative = true;
                IdiomSDKManager.showNative(posy);
                return;
            }
            IdiomSDKManager.loadNative(() => {
                if (IsNeedShowNative)
                {
                    IdiomSDKManager.isShowNative = true;
                    IdiomSDKManager.showNative(posy);
                }
            });
        }

        /// <summary>
        /// Refills the turntable to 1 use when the last stamp is not today, otherwise restores the
        /// saved remaining count, then stamps the current server time so a second call the same day
        /// keeps the count.
        /// </summary>
        public void InitTurntableTimes()
        {
            if (!ManagerMediator.SystemTimeManager.IsToday(LastTimeTurntable))
            {
                RemainTimesTurntable = 1;
            }
            else
            {
                RemainTimesTurntable = UnitySDKManager.Instance.BrickGameRecord.Role.RemainTimesTurntable;
            }
            LastTimeTurntable = ManagerMediator.SystemTimeManager.ServerTime;
        }
        public void SaveCurrentNum(int num)
        {
            CurrentNum = num;
            UnitySDKManager.Instance.BrickGameRecord.Role.CurrentNum = CurrentNum;
            UnitySDKManager.Instance.BrickGameRecord.Role.CurrentNum = CurrentNum;
            UnitySDKManager.Instance.BrickGameRecord.Save();
        }

        public void SaveStage(int stage)
        {
            Stage = stage;
            UnitySDKManager.Instance.BrickGameRecord.Role.Stage = Stage;
            UnitySDKManager.Instance.BrickGameRecord.Save();
        }

        /// <summary>
        /// Adds to the running score and raises the high score when it is passed, e.g. current 80,
        /// high 100, +30 gives 110 for both; the score signal goes out before the record is saved.
        /// </summary>
        public void SaveScore(int score)
        {
            CurrentScore += score;
            if (CurrentScore > HighScore)
            {
                HighScore = CurrentScore;
                UnitySDKManager.Instance.BrickGameRecord.Role.HighScore = HighScore;
            }
            Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelScoreSignal.Dispatch();
            UnitySDKManager.Instance.BrickGameRecord.Role.CurrentScore = CurrentScore;
            UnitySDKManager.Instance.BrickGameRecord.Save();
        }

        /// <summary>
        /// Stores progress and checks it against the per-level experience base; at or above it, the
        /// base is subtracted and Level goes up by one, e.g. base 100 and progress 130 leave
        /// Progress 30 at the next level.
        /// </summary>
        public void SavePrgress(int progress)
        {
            Progress = progress;
            Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelProgressSignal.Dispatch();
            // Only one level is taken per call, so progress of 250 with base 100 leaves Progress
            // at 150 until the next call.
            if (progress >= GetLevelBallExp())
            {
                // The timed red-packet countdown is stopped before the level-up reward is queued,
                // so a timed pop cannot start during it.
                StopCheckRedPackage();
                ShowRedPacket();
                Progress = progress - GetLevelBallExp();
                Level++;
                Singleton<NResponder>.Instance.dispatchEvent("SquareLevelRedPackRefresh", null);

                AllSDKManager.DataReport("level", Level.ToString());
            }
            
            UnitySDKManager.Instance.BrickGameRecord.Role.Progress = Progress;
            UnitySDKManager.Instance.BrickGameRecord.Role.Level = Level;
            UnitySDKManager.Instance.BrickGameRecord.Save();

        }

        /// <summary>
        /// Runs and removes the oldest queued action; on an empty queue it does nothing, and
        /// actions that call it again drain the queue one by one.
        /// </summary>
        public void DoNextAction()
        {
            if (actionList.Count == 0)
            {
                return;
            }
            var action = actionList[0];
            actionList.RemoveAt(0);
            action();
        }

        List<Action> actionList = new List<Action>();
        /// <summary>
        /// Queues the level-up popup and shows the red-packet ad first when all conditions hold,
        /// running the popup only when that ad is closed; otherwise the popup runs at once.
        /// </summary>
        public void ShowRedPacket()
        {
            // Raycasts are blocked until the queued action clears the flag, so the board takes no
            // input between the level-up and its popup.
            Singleton<UIModel>.Instance.UIBlockRaycastShow = true;
            Action action = () =>
            {
                StopCheckRedPackage();
                ManagerMediator.AudioManager.PlayAudio(AudioId.Win);
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.BrickLevelUp });
                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
            };

            actionList.Add(action);
            if (_redTime < 0)
            {
                // The config value is multiplied by 1000 to compare with the ServerTime difference
                // below, e.g. a value of 30 gives 30000.
                _redTime = ConfigManager.AppInfoConfig.GetAppRedTime() * 1000;
            }
            // The red-packet ad is offered only when more than _redTime has passed since
            // LastGetRedPacketTime.
            bool pIsShow = ManagerMediator.SystemTimeManager.ServerTime - LastGetRedPacketTime > _redTime;
            if (!Singleton<BallModel>.Instance.IsAllRedpcketHide && !Singleton<BallModel>.Instance.IsNewHongbaonbi && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash && pIsShow)
            {
                RedPacketManager.Instance.GetADHandler(true);
                RedPacketManager.Instance.CloseRedEnvelopeAction = () =>
                {
                    DoNextAction();
                };
            }
            else
            {
                DoNextAction();
            }
        }

        public void AddActionToList(Action action)
        {
            actionList.Add(action);
        }

        /// <summary>
        /// Does nothing while red packets are hidden; otherwise it queues an action that lifts the
        /// raycast block and then calls DoNextAction again, so any actions queued behind it run in
        /// order too.
        /// </summary>
        public void BoomShowRedPacket()
        {
            if (Singleton<BallModel>.Instance.IsAllRedpcketHide || Singleton<BallModel>.Instance.IsNewHongbaonbi)
            {
                return;
            }
            Singleton<UIModel>.Instance.UIBlockRaycastShow = true;
            Action action = () =>
            {
                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;

                DoNextAction();
            };

            actionList.Add(action);
            // The flag is fixed at true, so only the version check, the manager and its cash state
            // decide.
            bool pIsShow = true;
            if (!ConfigManager.AppInfoConfig.IsNextVersion() && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash && pIsShow)
            {
                RedPacketManager.Instance.GetADHandler(true);
                RedPacketManager.Instance.CloseRedEnvelopeAction = () =>
                {
                    DoNextAction();
                };
            }
            else
            {
                DoNextAction();
            }
        }

        /// <summary>
        /// Skips the red packet while the level-up, end, table or gexinghua panels are open;
        /// otherwise it asks for the ad after a delay of 3 when IsSuccess is set and 0 when it is
        /// not.
        /// </summary>
        public void ShowRedPacketOnBall()
        {
            if (Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BrickLevelUp) || Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BrickEnd) || Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BrickTable) || Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BrickGeXingHua))//有弹窗不弹出红包
            {
                return;
            }
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                bool pIsShow = true;
                if (!ConfigManager.AppInfoConfig.IsNextVersion() && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash && pIsShow)
                {
                    RedPacketManager.Instance.GetADHandler(true);
                }
            }, IsSuccess ? 3 : 0);
        }

        public void SaveBallData(List<int> ballDatas)
        {
            BallDatas = ballDatas;
            UnitySDKManager.Instance.BrickGameRecord.Role.BallDatas = ballDatas;
            UnitySDKManager.Instance.BrickGameRecord.Save();
        }

        /// <summary>
        /// Appends without checking, so adding the same index twice stores it twice.
        /// </summary>
        public void SaveHaveBall(int index)
        {
            HaveBall.Add(index);
            UnitySDKManager.Instance.BrickGameRecord.Role.HaveBall = HaveBall;
            UnitySDKManager.Instance.BrickGameRecord.Save();
        }

        public void SaveHaveTableIcon(int index)
        {
            HaveTableIcon.Add(index);
            UnitySDKManager.Instance.BrickGameRecord.Role.HaveTableIcon = HaveTableIcon;
            UnitySDKManager.Instance.BrickGameRecord.Save();
        }

        public void SaveSelectBall(int index)
        {
            SelectBall = index;
            AllSDKManager.UseSkinReport(SelectBall.ToString());
            UnitySDKManager.Instance.BrickGameRecord.Role.SelectBall = SelectBall;
            UnitySDKManager.Instance.BrickGameRecord.Save();
        }

        public void SaveSelectTableIcon(int index)
        {
            SelectTableIcon = index;
            UnitySDKManager.Instance.BrickGameRecord.Role.SelectTableIcon = SelectTableIcon;
            UnitySDKManager.Instance.BrickGameRecord.Save();
        }

        /// <summary>
        /// The record is saved before BrickManager changes the skin, so the selection is stored
        /// even if the skin change fails.
        /// </summary>
        public void SaveSelectTable(int index)
        {
            SelectTable = index;
            AllSDKManager.UseTableReport(SelectTable.ToString());
            UnitySDKManager.Instance.BrickGameRecord.Role.SelectTable = SelectTable;
            UnitySDKManager.Instance.BrickGameRecord.Save();
            BrickManager.Instance.ChangeSkin(SelectTable);
        }

        public void SaveHaveTable(int index)
        {
            HaveTable.Add(index);
            UnitySDKManager.Instance.BrickGameRecord.Role.HaveTable = HaveTable;
            UnitySDKManager.Instance.BrickGameRecord.Save();
        }

        /// <summary>
        /// Zeroes the run state, then SavePrgress(0) writes Progress and Level to the record and
        /// SaveData writes the rest; the three signals afterwards refresh the ball count, progress
        /// and score views.
        /// </summary>
        public void ResetData()
        {
            Progress = 0;
            BallDatas.Clear();
            CurrentScore = 0;
            CurrentNum = 6;

            SavePrgress(0);
            SaveData();

            Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelBallNumSignal.Dispatch();
            Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelProgressSignal.Dispatch();
            Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelScoreSignal.Dispatch();
        }
        public void ResetBallData()
        {
            if (BallDatas != null)
                BallDatas.Clear();
        }
        public void SetNotFirst()
        {
            First = false;
            UnitySDKManager.Instance.BrickGameRecord.Role.First = false;
            UnitySDKManager.Instance.BrickGameRecord.Save();
        }
        /// <summary>
        /// Copies every field and each forwarded BallModel value into the role record, saves it,
        /// then has BallModel save its own data.
        /// </summary>
        public void SaveData()
        {
            UnitySDKManager.Instance.BrickGameRecord.Role.Gold = Gold;
            UnitySDKManager.Instance.BrickGameRecord.Role.Level = Level;
            UnitySDKManager.Instance.BrickGameRecord.Role.Progress = Progress;
            UnitySDKManager.Instance.BrickGameRecord.Role.CurrentNum = CurrentNum;
            UnitySDKManager.Instance.BrickGameRecord.Role.CurrentScore = CurrentScore;
            UnitySDKManager.Instance.BrickGameRecord.Role.HighScore = HighScore;
            UnitySDKManager.Instance.BrickGameRecord.Role.BallDatas = BallDatas;
            UnitySDKManager.Instance.BrickGameRecord.Role.HaveBall = HaveBall;
            UnitySDKManager.Instance.BrickGameRecord.Role.HaveTableIcon = HaveTableIcon;
            UnitySDKManager.Instance.BrickGameRecord.Role.SelectBall = SelectBall;
            UnitySDKManager.Instance.BrickGameRecord.Role.SelectTableIcon = SelectTableIcon;
            UnitySDKManager.Instance.BrickGameRecord.Role.HaveTable = HaveTable;
            UnitySDKManager.Instance.BrickGameRecord.Role.SelectTable = SelectTable;
            UnitySDKManager.Instance.BrickGameRecord.Role.ColorBall = ColorBall;
            UnitySDKManager.Instance.BrickGameRecord.Role.Boom = Boom;
            UnitySDKManager.Instance.BrickGameRecord.Role.FirstRedPacketIsGet = FirstRedPacketIsGet;
            UnitySDKManager.Instance.BrickGameRecord.Role.LastTimeTurntable = ManagerMediator.SystemTimeManager.ServerTime;
            UnitySDKManager.Instance.BrickGameRecord.Role.RemainTimesTurntable = RemainTimesTurntable;
            UnitySDKManager.Instance.BrickGameRecord.Role.TurntableTimes = TurntableTimes;
            UnitySDKManager.Instance.BrickGameRecord.Role.TurntableRewardTimes = TurntableRewardTimes;
            UnitySDKManager.Instance.BrickGameRecord.Save();
            Singleton<BallModel>.Instance.SaveData();
        }

        /// <summary>
        /// A single config value, so every level needs the same experience.
        /// </summary>
        public int GetLevelBallExp()
        {
            return ManagerMediator.ConfigManager.BrickConstantsConfig.BallLevelEXPBase;
        }

        /// <summary>
        /// The count is truncated to int, so 2.7 adds 2; an id matching none of the cases changes
        /// nothing but still saves and refreshes the coin view.
        /// </summary>
        public void AddItem(int id, float count,int templateId=-1)
        {
            switch (id)
            {
                case (int)ItemId.Coin:
                    Gold += (int)count;
                    break;
                case (int)ItemId.A:
                    ColorBall += (int)count;
                    break;
                case (int)ItemId.C:
                    Boom += (int)count;
                    break;
            }
            SaveData();
            Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelCoinSignal.Dispatch();

        }

        /// <summary>
        /// Returns early when IsNextVersion is true or there is no red-packet manager; otherwise it
        /// sets the open interval, cash limit, logging, listener, period and tip text before
        /// calling Show.
        /// </summary>
        public void RedPckageInit()
        {
            LogManager.LogError("red init");
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                return;
            }
            if (RedPacketManager.Instance == null)
            {
                return;
            }
            RedPacketManager.Instance.SetWaitOpenTriggerInterval(10);
            int num = IdiomSDKManager.GetRedValue();
            RedPacketManager.Instance.SetMaxCashLimit(num);
            RedPacketManager.Instance.IsOpenLog(true);
            RedPacketManager.Instance.Init(new RedPacketListenerCustom(), ConfigManager.AppInfoConfig.GetAppRedTime());
            RedPacketManager.Instance.SetGetRedPacketTips(ManagerMediator.TextDict.GetString(TextDictType.GetRedPacketCondition));
            RedPacketManager.Instance.Show();
        }

        public void CheckRedPackage()
        {
            if (RedPacketManager.Instance == null)
            {
                return;
            }
            RedPacketManager.Instance.CheckRedPacket();
        }

        /// <summary>
        /// Resumes the countdown from LastRedRemainTime, which the timer callback keeps updated;
        /// only a value of 0 starts a full period, e.g. a 60 period stopped with 20 left fires 20
        /// after the restart.
        /// </summary>
        public void RestartCheckRedPackageTime()
        {
            LogManager.LogWarning("RestartCheckRedPackageTime");
            LastOperationTime = ManagerMediator.SystemTimeManager.ServerTime;
            LastRedRemainTime = (LastRedRemainTime == 0) ? ConfigManager.AppInfoConfig.GetAppRedTime() : LastRedRemainTime;
            CheckRedPackageByTime();
        }

        /// <summary>
        /// Same as the restart above but with a fixed remaining time of 15.
        /// </summary>
        public void RestartWaitOpenCheckRedPackageTime()
        {
            LogManager.LogWarning("RestartCheckRedPackageTime");
            LastOperationTime = ManagerMediator.SystemTimeManager.ServerTime;
            LastRedRemainTime = 15;
            CheckRedPackageByTime();
        }

        public void StopCheckRedPackage()
        {
            LogManager.LogWarning("StopCheckRedPackage");
            // Uses the same key that CheckRedPackageByTime registers under, so this removes that
            // countdown.
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("CheckRedPackageByTime");
        }

        /// <summary>
        /// Forces a full period instead of resuming a partial one.
        /// </summary>
        public void OpenRedPackageRestartTime()
        {
            LogManager.LogWarning("OpenRedPackageStopTime");
            LastRedRemainTime = ConfigManager.AppInfoConfig.GetAppRedTime();
            RestartCheckRedPackageTime();
        }

        /// <summary>
        /// Removes any earlier countdown and works out the target as LastOperationTime plus
        /// LastRedRemainTime times 1000.
        /// </summary>
        public void CheckRedPackageByTime()
        {
            StopCheckRedPackage();
            var pTargetTime = LastOperationTime + LastRedRemainTime * 1000;
            var remainTime = ManagerMediator.SystemTimeManager.GetCurrentTimeToTargerTime(pTargetTime);

            // Once the time is up it pops the packet, starts a new full period from now and calls
            // itself again, which then registers the next countdown.
            if (remainTime <= 0)
            {
                IsPopupBigRedPacket = true;
                CheckRedPacket();

                LastOperationTime = ManagerMediator.SystemTimeManager.ServerTime;
                LastRedRemainTime = ConfigManager.AppInfoConfig.GetAppRedTime();
                CheckRedPackageByTime();
            }
            else
            {
                LogManager.LogWarning("CheckRedPackageByTime remainTime,"+remainTime+" LastRedRemainTime,"+LastRedRemainTime);
                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("CheckRedPackageByTime", remainTime, (pTime) =>
                {
                    // Each tick stores the remaining time, so a stop and
                    // RestartCheckRedPackageTime continue from here; at zero the method runs again
                    // and reaches the branch above.
                    LastRedRemainTime = pTime;
                    if (pTime <= 0)
                    {
                        CheckRedPackageByTime();
                    }
                });
            }
        }
        

        /// <summary>
        /// Does nothing while red packets are hidden; with cash available and the packet not yet
        /// opened by a click it plays the sound, shows the ad handler and makes a red-packet cube,
        /// and without cash it asks the manager to check again.
        /// </summary>
        void CheckRedPacket()
        {
            if (Singleton<BallModel>.Instance.IsAllRedpcketHide || Singleton<BallModel>.Instance.IsNewHongbaonbi)
            {
                return;
            }
            if (RedPacketManager.Instance.isHaveRedCash)
            {
                if (!RedPacketManager.Instance.IsClickOpen)
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.HongBaoLaiLa);
                    RedPacketManager.Instance.GetADHandler(false);
                    
                    MonoSingleton<BrickManager>.Instance.CreateRedPacketCube();
                }
            }
            else
            {
                RedPacketManager.Instance.CheckRedPacket();
            }
        }

        /// <summary>
        /// Removes any pending retry under its key before adding one, so only one 10-unit countdown
        /// runs, and it calls CheckRedPacket when it reaches zero.
        /// </summary>
        public void NoRedPackCheck()
        {
            LogManager.LogWarning("server return no have redpacket, request again");
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("NoRedCheckRedPackageByTime");
            Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("NoRedCheckRedPackageByTime", 10, (pTime) =>
            {
                if (pTime <= 0)
                {
                    CheckRedPacket();
                }
            });
        }

        public void NoHaveRedPackRequest()
        {
        }

        /// <summary>
        /// Every third close resets the counter and shows an interstitial if one is ready, or
        /// starts loading one if not; closes 1 and 2 do nothing.
        /// </summary>
        public void AddCloseOpenTime()
        {
            CloseRedPacketTimes++;
            if (CloseRedPacketTimes == 3)
            {
                CloseRedPacketTimes = 0;
                if (IdiomSDKManager.readyInterstitialAd())
                {
                    AllSDKManager.FullScreenReport("show","closeRed");
                    IdiomSDKManager.showInterstitialAdNow();
                }
                else
                {
                    LogManager.Log("====dont have interstitialAd====");
                    IdiomSDKManager.loadInterstitialAd(null);
                }
            }
        }

        /// <summary>
        /// Weighted random pick over the turntable rows, returning TemplateId - 1 of the chosen
        /// row.
        /// </summary>
        public int GetTurntableIndex()
        {

            int index = -1;
            // Retries while nothing was chosen or the chosen row's weight is not positive; the row
            // is looked up by index + 1, matching the TemplateId - 1 stored below.
            while (index == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateSquareZhuanPan>(index+1).Weight<=0)
            {
                // UnityEngine.Random.Range with int arguments excludes the upper bound, so random
                // lies in [0, WeightTotle).
                int random = UnityEngine.Random.Range(0, TableTemplateSquareZhuanPan.WeightTotle);
                int wight = 0;
                bool isDone = false;

                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateSquareZhuanPan>((tableRow) =>
                {
                    // Rows with weight 0 or less are skipped, so they can never be picked, e.g.
                    // weights 10, 0, 30 and random 25 give a running total of 10 then 40, picking
                    // the third row and index 2.
                    if (tableRow.Weight <= 0)
                    {
                        return;
                    }
                    wight += tableRow.Weight;
                    // isDone keeps the first row where the running total passes random; later rows
                    // still add weight but do not change the pick.
                    if (!isDone && wight > random)
                    {
                        index = tableRow.TemplateId - 1;
                        isDone = true;
                    }
                });
            }
            return index;
        }
    }
}
