/*
 * Holds the ball game's player state in one shared instance, fills it from the persisted role
 * record in LoadData, and writes changed fields back to that record, saving after each change.
 * Score, level progress, owned and selected balls and tables, item counts and turntable counters
 * go through Save methods, which also dispatch view signals so panels refresh. A timed red-packet
 * loop runs on a named countdown: RestartCheckRedPackageTime sets a start time and a number of
 * seconds left, and CheckRedPackageByTime either fires CheckRedPacket and rearms itself or
 * registers a countdown that calls back into it. Daily sign-in data lives directly on the
 * persisted role as a count and a date string.
 */
using com.bribevex.Activity;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.Game.Battle;
using com.bribevex.Context.Game.Brick;
using com.bribevex.Context.Game.RedPacketPlunder;
using com.bribevex.Context.Game3D.constants;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.nativecode;

namespace com.bribevex.Context.Game.Ball
{
	/// <summary>
	/// Other methods here also reach this model through Singleton&lt;BallModel&gt;.Instance. Init
	/// must run first, because LoadData fills the lists that the Save methods later append to.
	/// </summary>
	public class BallModel : Singleton<BallModel>, IModelSingleton
	{
        /// <summary>
        /// -1 means not yet computed. ShowRedPacket sets it once to the configured app red time
        /// multiplied by 1000, so a configured 30 becomes 30000.
        /// </summary>
        private int _redTime = -1;
        /// <summary>
        /// SaveBallData ends the round once BallDatas.Count reaches this value, so with 30 the end
        /// screen opens when the 30th entry is saved.
        /// </summary>
        public int BallNumsLimit = 30;
        /// <summary>
        /// True when the readonly hide flag is set or the app config reports IsNextVersion.
        /// ShowRedPacket and PlayHongBaoLaiLe skip their red-packet behaviour while it is true.
        /// </summary>
        public bool IsAllRedpcketHide
        {
            get
            {
                return _isRedpcketHide || ConfigManager.AppInfoConfig.IsNextVersion();
            }
        }
        /// <summary>
        /// LoadData raises it to at least 1. SavePrgress increases it by one when progress reaches
        /// GetLevelBallExp.
        /// </summary>
        public int Level;
        /// <summary>
        /// Experience within the current level. On level-up the threshold is subtracted from it and
        /// the excess carries over.
        /// </summary>
        public int Progress;
        /// <summary>
        /// LoadData raises it to at least 6, and ResetData sets it back to 6.
        /// </summary>
        public int CurrentNum;
        public int HighScore;
        public int CurrentScore;
        public int Gold;
        /// <summary>
        /// Its Count, compared against BallNumsLimit in SaveBallData, decides when the round ends.
        /// ResetData empties it.
        /// </summary>
        public List<BallData> BallDatas;
        public List<int> HaveBall;
        public List<int> HaveTableIcon;
        public int SelectBall;
        public int SelectTableIcon;
        public List<int> HaveTable;
        public int SelectTable;
        public int ColorBall;
        /// <summary>
        /// While true, ShowRedPacket goes straight to the level-up UI and PlayHongBaoLaiLe plays no
        /// sound.
        /// </summary>
        public bool IsNewHongbaonbi = true;//活动版是否隐藏红包币界面
        public int Boom;
        public long LastGetRedPacketTime;
        public long LastGetRedPacketBallTime;
        public bool FirstRedPacketIsGet;
        /// <summary>
        /// Server time in milliseconds that CheckRedPackageByTime uses as the start of the current
        /// red-packet wait.
        /// </summary>
        public long LastOperationTime;
        /// <summary>
        /// Seconds left in the red-packet wait. The countdown callback updates it on every tick, so
        /// a stop followed by a restart resumes from the value left instead of the full interval.
        /// </summary>
        public long LastRedRemainTime;
        public long LastTimeTurntable;
        /// <summary>
        /// InitTurntableTimes sets it to 1 on a new day and otherwise restores it from the stored
        /// role.
        /// </summary>
        public int RemainTimesTurntable;
        public int TurntableTimes;
        public int TurntableRewardTimes;
        public bool IsPopupBigRedPacket;
        public const int EveryLevelMaxRedPacketCount = 2;
        /// <summary>
        /// Filled in OnLoadData by splitting a comma-separated config string. The entries stay
        /// strings.
        /// </summary>
        public List<string> UnlockBallCostGold;
        /// <summary>
        /// Entry 0 is always 0 and the config values follow, shifted by one. A config of "5,10"
        /// gives [0, 5, 10].
        /// </summary>
        public List<int> UnlockTable;
        /// <summary>
        /// Chooses the delay in ShowRedPacketOnBall: 3 seconds when true, none otherwise.
        /// </summary>
        public bool IsSuccess;
        /// <summary>
        /// Counts red-packet closes. AddCloseOpenTime resets it to 0 on every third close.
        /// </summary>
        public int CloseRedPacketTimes;
        /// <summary>
        /// Set when the ball limit is reached. While it is true, SaveBallData returns before saving
        /// or signalling.
        /// </summary>
        public bool IsEnd;
        public long LastClickRedOpenTime;
        /// <summary>
        /// Set by ShowNative. The load callback checks it, so a native ad that finishes loading
        /// later is shown only if it is still wanted.
        /// </summary>
        public bool IsNeedShowNative;
        public bool IsTurnGetRed;
        public int BallNums;
        /// <summary>
        /// Always false here, so IsAllRedpcketHide depends on the config check alone.
        /// </summary>
        private readonly bool _isRedpcketHide = false;
        public bool IsQianDaoGetRed;

        /// <summary>
        /// Order matters: LoadData fills the model before "initgame" is dispatched. A zero-time
        /// observer saves the data at each daily refresh. The short-sound channel is muted while
        /// four clips play, then unmuted before "startend" is dispatched.
        /// </summary>
        public void Init()
        {
            LoadData();
            Singleton<NResponder>.Instance.dispatchEvent("initgame", null);
            ManagerMediator.DailyRefreshTimeManager.AddZeroObserver(delegate {
                SaveData();
            }, int.MaxValue);
            Singleton<ImportedActivityModel>.Instance.LoadData();
            ManagerMediator.AudioManager.SetMute(AudioManager.AudioSetType.Short, true);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Word);
            ManagerMediator.AudioManager.PlayAudio(AudioId.WordSign);
            ManagerMediator.AudioManager.SetMute(AudioManager.AudioSetType.Short, false);
            Singleton<NResponder>.Instance.dispatchEvent("startend", null);
            Singleton<RedPacketPlunderModel>.Instance.LoadData();
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Reads two comma-separated config strings. Every UnlockTable entry goes through ToInt.
        /// </summary>
        public void OnLoadData()
        {
            {
                UnlockBallCostGold = ContainerUtils.ToList(ManagerMediator.ConfigManager.IdiomConstantsConfig.UnlockBallCostGold.Split(new[] { ',' }));
                List<string> unlockTable = ContainerUtils.ToList(ManagerMediator.ConfigManager.IdiomConstantsConfig.UnlockTable.Split(new[] { ',' }));
                UnlockTable = new List<int>();
                // Runs Count + 1 times. The first pass adds 0, and each later pass reads entry i -
                // 1, so the list ends up one longer than the config.
                for (int i = 0; i <= unlockTable.Count; i++)
                {
                    if (i == 0)
                    {
                        UnlockTable.Add(0);
                        continue;
                    }
                    UnlockTable.Add(unlockTable[i - 1].ToInt());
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
        /// Copies each persisted role field into the model. Level is clamped to at least 1 and
        /// CurrentNum to at least 6, so a fresh record holding zeros starts at level 1 with 6.
        /// </summary>
        public void LoadData()
        {
            // The role id is fixed to 1 before Role is read.
            ManagerMediator.GameRecord.RoleId = 1;
            RoleSetting roleSetting = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role;
            Gold = roleSetting.Gold;
            Level = Math.Max(1, roleSetting.Level);
            Progress = roleSetting.Progress;
            CurrentScore = roleSetting.CurrentScore;
            CurrentNum = Math.Max(6, roleSetting.CurrentNum);
            HighScore = roleSetting.HighScore;
            BallDatas = roleSetting.BallDatas;
            HaveTableIcon = roleSetting.HaveTableIcon;
            SelectBall = roleSetting.SelectBall;
            SelectTableIcon = roleSetting.SelectTableIcon;
            FirstRedPacketIsGet = roleSetting.FirstRedPacketIsGet;
            // Under IsAndroidNextVersion, the owned-ball and owned-table lists are replaced by
            // fixed id lists 0 to 5 and 0 to 8 instead of the saved ones. SaveData later writes
            // these fixed lists back to the record.
            if (ConfigManager.AppInfoConfig.IsAndroidNextVersion())
            {
                HaveBall = new List<int>() { 0,1,2,3,4,5 };
                HaveTable = new List<int>() { 0,1,2,3,4,5,6,7,8 };
            }
            else
            {
                HaveBall = roleSetting.HaveBall;
                HaveTable = roleSetting.HaveTable;
            }

            SelectTable = roleSetting.SelectTable;
            LastTimeTurntable = roleSetting.LastTimeTurntable;
            RemainTimesTurntable = roleSetting.RemainTimesTurntable;
            TurntableTimes = roleSetting.TurntableTimes;
            TurntableRewardTimes = roleSetting.TurntableRewardTimes;
            Boom = roleSetting.Boom;
            ColorBall = roleSetting.ColorBall;
            // Runs last, so it sees LastTimeTurntable exactly as it was loaded.
            InitTurntableTimes();
        }

        /// <summary>
        /// Returns at once under IsAndroidNextVersion or when the native debug flag is on.
        /// Otherwise it marks the ad as wanted and shows it at posy right away if it is ready. If
        /// not, it loads the ad and shows it in the callback only when IsNeedShowNative is still
        /// true by then.
        /// </summary>
        public void ShowNative(int posy)
        {
            if(ConfigManager.AppInfoConfig.IsAndroidNextVersion() || NativeCodeGlobalInterface.IsDebug())
            {
                return;
            }
            IsNeedShowNative = true;
            if (IdiomSDKManager.readyNative())
            {
                IdiomSDKManager.isShowNative = true;
                IdiomSDKManager.showNative(posy);
            }
            else
            {
                IdiomSDKManager.loadNative(delegate ()
                {
                    if (IsNeedShowNative)
                    {
                        IdiomSDKManager.isShowNative = true;
                        IdiomSDKManager.showNative(posy);
                    }
                });
            }
        }

        /// <summary>
        /// Grants one turntable spin when the stored time is not today, and otherwise restores the
        /// saved remaining count. In both cases it stamps LastTimeTurntable with the current server
        /// time, so a second call on the same day keeps the count.
        /// </summary>
        public void InitTurntableTimes()
        {
            if (!ManagerMediator.SystemTimeManager.IsToday(LastTimeTurntable))
            {
                RemainTimesTurntable = 1;
            }
            else
            {
                RemainTimesTurntable = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.RemainTimesTurntable;
            }
            LastTimeTurntable = ManagerMediator.SystemTimeManager.ServerTime;
        }

        public void SaveCurrentNum(int num)
        {
            CurrentNum = num;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.CurrentNum = CurrentNum;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Adds score to the running total instead of replacing it. With CurrentScore 90, HighScore
        /// 100 and score 20, the total becomes 110 and HighScore rises to 110. The score signal is
        /// dispatched before the record is saved.
        /// </summary>
        public void SaveScore(int score)
        {
            CurrentScore += score;
            if (CurrentScore > HighScore)
            {
                HighScore = CurrentScore;
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.HighScore = HighScore;
            }
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelScoreSignal.Dispatch();
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.CurrentScore = CurrentScore;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Takes an absolute progress value, not a delta. When it reaches the threshold, the timed
        /// check stops, ShowRedPacket runs, the excess carries over and Level rises by one. With
        /// threshold 100 and progress 130, Progress becomes 30. Only one level is gained per call.
        /// </summary>
        public void SavePrgress(int progress)
        {
            Progress = progress;
            // Dispatched before any level-up adjustment to Progress.
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelProgressSignal.Dispatch();
            if (progress >= GetLevelBallExp())
            {
                StopCheckRedPackage();
                ShowRedPacket();
                Progress = progress - GetLevelBallExp();
                Level++;
                Singleton<NResponder>.Instance.dispatchEvent("BilliardLevelRedPackRefresh",null);
                AllSDKManager.DataReport("level", Level.ToString());
            }
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.Progress = Progress;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.Level = Level;
            // Copies the level into the activity model's gift state and saves that model as well.
            Singleton<ImportedActivityModel>.Instance.localActivityData.serverGiftState.gameLevel = Level;
            Singleton<ImportedActivityModel>.Instance.SaveData();
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Blocks UI raycasts, then takes one of two paths. If red packets are not hidden,
        /// IsNewHongbaonbi is false, the manager exists and has red cash, it requests a packet and
        /// defers the level-up UI to CloseRedEnvelopeAction. Otherwise it runs that action at once.
        /// </summary>
        public void ShowRedPacket()
        {
            Singleton<UIModel>.Instance.UIBlockRaycastShow = true;
            // Stops the timed check, plays the win sound, opens BallLevelUp and unblocks raycasts.
            // It must run on both paths, or raycasts stay blocked.
            Action act = delegate
            {
                StopCheckRedPackage();
                ManagerMediator.AudioManager.PlayAudio(AudioId.Win);
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = UIDefine.Name.BallLevelUp,
                    });//关卡界面打开
                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
            };
            if (_redTime < 0)
            {
                _redTime = ConfigManager.AppInfoConfig.GetAppRedTime() * 1000;
            }
            bool IsShowRedPack = true;
            if (!IsAllRedpcketHide && !Singleton<BallModel>.Instance.IsNewHongbaonbi && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash && IsShowRedPack)
            {
                {
                    Singleton<ImportedActivityModel>.Instance.OpenRedPacketType = OpenRedPacketType.Other;
                    RedPacketManager.Instance.GetADHandler(true);
                    RedPacketManager.Instance.CloseRedEnvelopeAction = act;
                }
            }
            else
            {
                act();
            }
        }

        /// <summary>
        /// Does nothing while the level-up, end, table or GeXingHua panel is open. Otherwise it
        /// queues a task, delayed 3 seconds after a success and 0 otherwise, that requests a red
        /// packet.
        /// </summary>
        public void ShowRedPacketOnBall()
        {
            if (Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BallLevelUp) || Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BallEnd) || Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BallTable) || Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BallGeXingHua))
            {
                return;
            }
            TaskQueueManager taskQueueManager = ManagerMediator.TaskQueueManager;
            Action task = delegate
            {
                bool hasTimeLimit = true;
                // These conditions are checked when the delayed task runs, not when it is queued.
                if (!ConfigManager.AppInfoConfig.IsNextVersion() && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash && hasTimeLimit)
                {
                    {
                        Singleton<ImportedActivityModel>.Instance.OpenRedPacketType = OpenRedPacketType.Other;
                        RedPacketManager.Instance.GetADHandler(true);
                    }
                }
            };
            taskQueueManager.DelayAction(task, IsSuccess ? 3f : 0);
        }

        /// <summary>
        /// Returns at once once the round has ended. When the count reaches BallNumsLimit, it sets
        /// IsEnd, plays the lose sound, stops the timed check and opens BallEnd, then still saves
        /// the list. The ball-count signal is skipped only when the count exceeds the limit.
        /// </summary>
        public void SaveBallData()
        {
            if (IsEnd)
            {
                return;
            }

            if (BallDatas.Count >= BallNumsLimit)
            {
                IsEnd = true;
                ManagerMediator.AudioManager.PlayAudio(AudioId.Lose);
                StopCheckRedPackage();
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                {
                    UIName = UIDefine.Name.BallEnd,
                });
            }
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.BallDatas = BallDatas;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
            if ((BallNumsLimit - BallDatas.Count) < 0)
            {
                return;
            }
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelBallNumSignal.Dispatch();
        }

        /// <summary>
        /// Appends without checking for duplicates, so an id already owned is stored twice.
        /// </summary>
        public void SaveHaveBall(int index)
        {
            HaveBall.Add(index);
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.HaveBall = HaveBall;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        public void SaveHaveTableIcon(int index)
        {
            HaveTableIcon.Add(index);
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.HaveTableIcon = HaveTableIcon;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Reports the chosen skin id to the SDK before saving.
        /// </summary>
        public void SaveSelectBall(int index)
        {
            SelectBall = index;
            AllSDKManager.UseSkinReport(SelectBall.ToString());
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.SelectBall = SelectBall;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        public void SaveSelectTableIcon(int index)
        {
            SelectTableIcon = index;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.SelectTableIcon = SelectTableIcon;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Reports the chosen table id to the SDK before saving.
        /// </summary>
        public void SaveSelectTable(int index)
        {
            SelectTable = index;
            AllSDKManager.UseTableReport(SelectTable.ToString());
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.SelectTable = SelectTable;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        public void SaveHaveTable(int index)
        {
            HaveTable.Add(index);
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.HaveTable = HaveTable;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Zeroes score and progress, empties BallDatas and sets CurrentNum to 6. SavePrgress(0)
        /// stays below any positive threshold, so no level-up happens. Level, Gold and HighScore
        /// are kept.
        /// </summary>
        public void ResetData()
        {
            Progress = 0;
            BallDatas.Clear();
            CurrentScore = 0;
            CurrentNum = 6;
            SavePrgress(0);
            SaveData();
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelBallNumSignal.Dispatch();
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelProgressSignal.Dispatch();
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelScoreSignal.Dispatch();
        }

        /// <summary>
        /// Writes every persisted field back and saves once. LastTimeTurntable is stored as the
        /// current server time rather than the model's field.
        /// </summary>
        public void SaveData()
        {
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.Gold = Gold;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.Level = Level;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.Progress = Progress;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.CurrentNum = CurrentNum;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.CurrentScore = CurrentScore;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.HighScore = HighScore;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.BallDatas = BallDatas;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.HaveBall = HaveBall;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.HaveTableIcon = HaveTableIcon;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.SelectBall = SelectBall;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.SelectTableIcon = SelectTableIcon;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.HaveTable = HaveTable;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.SelectTable = SelectTable;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.ColorBall = ColorBall;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.Boom = Boom;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.FirstRedPacketIsGet = FirstRedPacketIsGet;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.LastTimeTurntable = ManagerMediator.SystemTimeManager.ServerTime;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.RemainTimesTurntable = RemainTimesTurntable;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.TurntableTimes = TurntableTimes;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.TurntableRewardTimes = TurntableRewardTimes;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Every level uses the same threshold: one config constant, regardless of Level.
        /// </summary>
        public int GetLevelBallExp()
        {
            return ManagerMediator.ConfigManager.IdiomConstantsConfig.BallLevelEXPBase;//取出当前等级配置的所需经验
        }

        /// <summary>
        /// Ids 1, 3 and 4 add to Gold, ColorBall and Boom. The float count is cast to int, so 2.9
        /// adds 2.
        /// </summary>
        public void AddItem(int id, float count, int templateId = -1)
        {
            switch (id)
            {
                case 1:
                    Gold += (int)count;
                    break;
                case 3:
                    ColorBall += (int)count;
                    break;
                case 4:
                    Boom += (int)count;
                    break;
            }
            // Saves and signals the coin panels of the ball, brick and battle views even when the
            // id matched no case.
            SaveData();
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelCoinSignal.Dispatch();
            Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelCoinSignal.Dispatch();
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallSetPanelCoinSignal.Dispatch();
        }

        /// <summary>
        /// Skipped under IsNextVersion or when there is no manager instance. The interval, the cash
        /// limit from the SDK and the logging are set before Init runs with a custom listener and
        /// the app red time. The tips text is set and the manager is shown after Init.
        /// </summary>
        public void RedPckageInit()//初始化红包sdk
        {
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                return;
            }
            if (RedPacketManager.Instance != null)
            {
                RedPacketManager.Instance.SetWaitOpenTriggerInterval(10);
                var red = IdiomSDKManager.GetRedValue();
                RedPacketManager.Instance.SetMaxCashLimit(red);
                RedPacketManager.Instance.IsOpenLog(true);
                RedPacketManager.Instance.Init(new RedPacketListenerCustom(),
                    ConfigManager.AppInfoConfig.GetAppRedTime(), 10);
                RedPacketManager.Instance.SetGetRedPacketTips(ManagerMediator.TextDict.GetString(TextDictType.GetRedPacketCondition));
                RedPacketManager.Instance.Show();
            }
        }

        public void CheckRedPackage()//检查是否打开红包
        {
            if (RedPacketManager.Instance != null)
            {
                RedPacketManager.Instance.CheckRedPacket();
            }
        }

        /// <summary>
        /// Restarts the wait from now. It uses the saved seconds left, or the full configured red
        /// time when the saved value is 0. With 12 seconds left, the wait resumes at 12 seconds.
        /// </summary>
        public void RestartCheckRedPackageTime()
        {
            LogManager.LogWarning("RestartCheckRedPackageTime");
            LastOperationTime = ManagerMediator.SystemTimeManager.ServerTime;
            LastRedRemainTime = LastRedRemainTime == 0 ? ConfigManager.AppInfoConfig.GetAppRedTime() : LastRedRemainTime;
            CheckRedPackageByTime();
        }

        /// <summary>
        /// Removing the named countdown cancels its pending callback. CheckRedPackageByTime calls
        /// this first, so only one countdown under that name exists at a time.
        /// </summary>
        public void StopCheckRedPackage()
        {
            LogManager.LogWarning("StopCheckRedPackage" , LastRedRemainTime);
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("CheckRedPackageByTime");
        }

        /// <summary>
        /// Sets the next red-packet wait to 20 seconds from now.
        /// </summary>
        public void OpenRedPackageRestartTime()
        {
            LogManager.LogWarning("OpenRedPackageStopTime");
            LastRedRemainTime = 20;
            RestartCheckRedPackageTime();
        }

        /// <summary>
        /// The target is LastOperationTime in milliseconds plus LastRedRemainTime seconds. A start
        /// of 1,000,000 ms and 20 seconds gives 1,020,000.
        /// </summary>
        public void CheckRedPackageByTime() 
        {
            StopCheckRedPackage();
            long targetTime = LastOperationTime + LastRedRemainTime * 1000 ;
            int remainTime = ManagerMediator.SystemTimeManager.GetCurrentTimeToTargerTime(targetTime);
            // When the wait is due, it flags the big packet, checks for one, and starts a new wait
            // of the full configured time. The recursive call then arms the countdown for that new
            // wait.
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
                LogManager.LogWarning("CheckRedPackageByTime remainTime," , remainTime , " LastRedRemainTime," , LastRedRemainTime);
                // Each tick stores the seconds left so a restart can resume. At zero, the callback
                // re-enters this method, which then takes the due branch.
                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("CheckRedPackageByTime", remainTime, (int pTime) =>
                {
                    LastRedRemainTime = pTime;
                    LogManager.LogWarning("CheckRedPackageByTime", pTime);
                    if (pTime <= 0)
                    {
                        CheckRedPackageByTime();
                    }
                });
            }
        }

        /// <summary>
        /// Does nothing under IsNextVersion. With red cash available and IsClickOpen false, it
        /// plays the arrival sound, requests a packet and adds the red buff. Without red cash, it
        /// asks the manager to check again.
        /// </summary>
        private void CheckRedPacket()
        {
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                return;
            }
            {
                if (RedPacketManager.Instance.isHaveRedCash)
                {
                    if (!RedPacketManager.Instance.IsClickOpen)
                    {
                        PlayHongBaoLaiLe();
                        RedPacketManager.Instance.GetADHandler(false);
                        LogManager.LogError("checkbytime add buff");
                        // The "addbuff" listener receives an ArrayList holding only
                        // BallBuffType.red.
                        System.Collections.ArrayList p = new System.Collections.ArrayList(); p.Add(BallBuffType.red);
                        Singleton<NResponder>.Instance.dispatchEvent("addbuff", p);//给予红包特效
                    }
                }
                else
                {
                    RedPacketManager.Instance.CheckRedPacket();
                }
            }
        }
        /// <summary>
        /// 无红包检测
        /// </summary>
        public void NoRedPackCheck()
        {
            LogManager.LogWarning("server return no have redpacket, request again");
            // Cancels any earlier retry under this name first, so repeated calls leave a single
            // countdown. CheckRedPacket runs when it reaches zero.
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("NoRedCheckRedPackageByTime");
            Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("NoRedCheckRedPackageByTime", 10, (int pTime) => 
            {
                if(pTime <= 0)
                {
                    CheckRedPacket();
                }
            });
        }

        public void NoHaveRedPackRequest()
        {
        }

        /// <summary>
        /// Every third close shows an interstitial if one is ready and reports it. Otherwise it
        /// starts a load with no callback, and that close passes without an ad because the counter
        /// has already reset.
        /// </summary>
        public void AddCloseOpenTime()
        {
            CloseRedPacketTimes++;
            if (CloseRedPacketTimes == 3)
            {
                CloseRedPacketTimes = 0;
                {
                    if (IdiomSDKManager.readyInterstitialAd())
                    {
                        AllSDKManager.FullScreenReport("show", "closeRed");
                        IdiomSDKManager.showInterstitialAdNow();
                    }
                    else
                    {
                        LogManager.Log("====dont have interstitialAd====");
                        IdiomSDKManager.loadInterstitialAd(null);
                    }
                }
            }
        }

        /// <summary>
        /// Makes a weighted random pick among turntable rows with positive weight and returns
        /// TemplateId - 1. It draws r from 0 up to WeightTotle, exclusive, adds up the weights in
        /// iteration order and takes the first row whose running sum exceeds r. With weights 10, 0
        /// and 30 and r = 25, the third row is chosen. If no row qualifies, index stays -1 and it
        /// draws again.
        /// </summary>
        public int GetTurntableIndex()
        {
            int index = -1;
            while (index == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateZhuanPan>(index + 1).Weight <= 0)
            {
                int random = UnityEngine.Random.Range(0, TableTemplateZhuanPan.WeightTotle);
                int wight = 0;
                bool isDone = false;
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateZhuanPan>(delegate (TableTemplateZhuanPan tableRow)
                {
                    if (tableRow.Weight <= 0)
                    {
                        return;
                    }
                    wight += tableRow.Weight;
                    if (!isDone && wight > random)
                    {
                        index = tableRow.TemplateId - 1;
                        isDone = true;
                    }
                }, null);
            }
            return index;
        }

        public void PlayHongBaoLaiLe()
        {
            // The sound plays only while BallMain is open, Turntable is closed, IsNewHongbaonbi is
            // false and red packets are not hidden.
            if (Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.Turntable) || !Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BallMain) || Singleton<BallModel>.Instance.IsNewHongbaonbi || IsAllRedpcketHide)
            {
                return;
            }
            ManagerMediator.AudioManager.PlayAudio(AudioId.HongBaoLaiLa);
        }

        /// <summary>
        /// True when fewer than 7 days have been signed and the last sign date is a different
        /// calendar day from today. From the seventh sign-in on, it returns false.
        /// </summary>
        public bool InitSignData(DateTime today)
        {
            if (GetSignNum() < 7)
            {
                DateTime time = GetLastSignDay();
                return !IsOneDay(time, today);
            }
            else
            {
                return false;
            }
        }

        //签到
        public int SignIn(DateTime time)
        {
            // Stores the date, then raises the persisted count by one. The closing SaveData call
            // saves the record that now holds both values.
            SetSignData(time);
            int signNum = GetSignNum() + 1;
            SetSignNum(signNum);
            SaveData();
            return signNum;
        }

        #region 对外工具方法

        /// <summary>
        /// 是否是同一天
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        public bool IsOneDay(DateTime t1, DateTime t2)
        {
            // Compares calendar dates only, ignoring the time of day, so 23:59 and 00:01 of the
            // next day count as different days.
            return t1.Date == t2.Date;
        }

        #endregion

        #region 对内存储方法

        //获取累计签到天数
        public int GetSignNum()
        {
            // Read straight from the persisted role. There is no cached field in this model.
            return UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.signNum;
        }

        //设置累计签到天数
        private void SetSignNum(int num)
        {
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.signNum = num;
        }

        //上次签到日期（年月日）
        public DateTime GetLastSignDay()
        {
            // When no date is stored, it first writes DateTime.MinValue, so a fresh player's last
            // sign day differs from any real date. Parse reads the text with the current culture,
            // the same culture ToString uses when writing it.
            string localTime = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.signData;
            if (string.IsNullOrEmpty(localTime))
            {
                SetSignData(DateTime.MinValue);
                localTime = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.signData;
            }
            return DateTime.Parse(localTime);
        }

        private void SetSignData(DateTime data)
        {
            // Written with DateTime's default ToString format, which GetLastSignDay parses back.
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.signData = data.ToString();
        }

        #endregion
    }

    /// <summary>
    /// A signal that takes no parameters, declared with the strange signal extension's base class.
    /// </summary>
    public class BallStartSignal : strange.extensions.signal.impl.Signal
    {
    }
}
