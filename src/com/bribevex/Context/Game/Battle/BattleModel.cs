/*
 * Holds the battle mode's player state: level, stage, progress, score, ball count, owned and
 * selected balls, table icons and tables. Each change is copied into the role record of
 * UnitySDKManager's BattleGameRecord, which is saved straight away. Gold, color balls, booms and
 * turntable counters are not stored here; their properties forward to the BallModel singleton, and
 * SaveData copies them into the record before asking BallModel to save too. Red packet popups are
 * sequenced through a private FIFO list of actions, drained one at a time by DoNextAction, often
 * from the red packet manager's close callback. A countdown keyed "CheckRedPackageByTime" re-arms
 * itself to trigger red packet checks.
 */
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using com.bribevex.Context;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.Game.Battle
{
    /// <summary>
    /// One shared instance through Singleton&lt;BattleModel&gt;; of the IModelSingleton hooks, only
    /// Init and OnLoadData do work here.
    /// </summary>
    public class BattleModel : Singleton<BattleModel>, IModelSingleton
    {
        /// <summary>
        /// Read from the record by LoadData; when true, LoadData swaps BallDatas for a fixed seed
        /// list. SetNotFirst clears it in both model and record.
        /// </summary>
        public bool First;
        
        /// <summary>
        /// LoadData clamps this to at least 1; SavePrgress raises it by one each time progress
        /// reaches GetLevelBallExp.
        /// </summary>
        public int Level;
        public int Stage;
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int Progress;
        /// <summary>
        /// 小球个数
        /// </summary>
        public int CurrentNum;

        /// <summary>
        /// Only SaveScore raises this; ResetData leaves it untouched.
        /// </summary>
        public int HighScore;
        public int CurrentScore;
        /// <summary>
        /// No backing field here: reads and writes go to BallModel's Gold, so both models always
        /// see the same value. The other forwarding properties below work the same way.
        /// </summary>
        public int Gold
        {
            get
            {
                return Singleton<Ball.BallModel>.Instance.Gold;
            }
            set
            {
                Singleton<Ball.BallModel>.Instance.Gold = value;
            }
        }
        public int ColorBall
        {
            get
            {
                return Singleton<Ball.BallModel>.Instance.ColorBall;
            }
            set
            {
                Singleton<Ball.BallModel>.Instance.ColorBall = value;
            }
        }
        public int Boom
        {
            get
            {
                return Singleton<Ball.BallModel>.Instance.Boom;
            }
            set
            {
                Singleton<Ball.BallModel>.Instance.Boom = value;
            }
        }
        /// <summary>
        /// A ServerTime value; InitTurntableTimes checks it with IsToday to decide whether the
        /// daily count resets.
        /// </summary>
        public long LastTimeTurntable
        {
            get
            {
                return Singleton<Ball.BallModel>.Instance.LastTimeTurntable;
            }
            set
            {
                Singleton<Ball.BallModel>.Instance.LastTimeTurntable = value;
            }
        }
        public int RemainTimesTurntable
        {
            get
            {
                return Singleton<Ball.BallModel>.Instance.RemainTimesTurntable;
            }
            set
            {
                Singleton<Ball.BallModel>.Instance.RemainTimesTurntable = value;
            }
        }
        public int TurntableTimes
        {
            get
            {
                return Singleton<Ball.BallModel>.Instance.TurntableTimes;
            }
            set
            {
                Singleton<Ball.BallModel>.Instance.TurntableTimes = value;
            }
        }
        public int TurntableRewardTimes
        {
            get
            {
                return Singleton<Ball.BallModel>.Instance.TurntableRewardTimes;
            }
            set
            {
                Singleton<Ball.BallModel>.Instance.TurntableRewardTimes = value;
            }
        }

        /// <summary>
        /// After LoadData this is the same List object as the record's, so in-place changes such as
        /// Clear also change the record. The First branch is the exception: it assigns a new list.
        /// </summary>
        public List<int> BallDatas;
        /// <summary>
        /// Shares its list with the record after LoadData; SaveHaveBall appends to it and keeps
        /// duplicates.
        /// </summary>
        public List<int> HaveBall; //拥有的小球
        public List<int> HaveTableIcon; //拥有的小球图标
        public int SelectBall; //当前选择的小球
        public int SelectTableIcon; //当前选择的小球图标
        /// <summary>
        /// Cooldown for ShowRedPacket. -1 means not read yet; on first use it is set to the config
        /// red time times 1000, the same scaling CheckRedPackageByTime applies before adding to a
        /// ServerTime value.
        /// </summary>
        private int _redTime = -1;
        public int BallNumsLimit = 30; //小球个数限制
        public bool bCanChangeTable = true;//是否能修改桌面

        public List<int> HaveTable; //拥有的桌面
        public int SelectTable; //当前选择的桌面
        /// <summary>
        /// Start of the cooldown window checked in ShowRedPacket. While it is 0, the cooldown
        /// counts as complete once ServerTime exceeds _redTime.
        /// </summary>
        public long LastGetRedPacketTime = 0;
        public bool FirstRedPacketIsGet = false;
        /// <summary>
        /// Base time for the countdown: the target is this plus LastRedRemainTime times 1000.
        /// </summary>
        public long LastOperationTime;
        /// <summary>
        /// Countdown seconds still to run. Each timer tick writes the current value here, so a
        /// stopped countdown can resume from it. RestartCheckRedPackageTime treats 0 as unset.
        /// </summary>
        public long LastRedRemainTime;
        /// <summary>
        /// Set to true when the countdown expires in CheckRedPackageByTime.
        /// </summary>
        public bool IsPopupBigRedPacket = false;
        public const int EveryLevelMaxRedPacketCount = 2;
        /// <summary>
        /// Kept as the raw strings from the comma-split config value.
        /// </summary>
        public List<string> UnlockBallCostGold;//解锁小球所需要的金币
        /// <summary>
        /// Built by OnLoadData with a leading 0, so entry i belongs to table i.
        /// </summary>
        public List<int> UnlockTable;//解锁桌布所需要的关卡
        public bool IsSuccess;//是否是成功进入，用于闪电鱼获取红包之后跳转游戏界面来判断
        /// <summary>
        /// Counts from 0 to 2; AddCloseOpenTime wraps it to 0 on the third close.
        /// </summary>
        public int CloseRedPacketTimes = 0;//关闭红包计数

        public bool IsEnd = false;
        public long LastClickRedOpenTime;//上次点击红包打开的时间
        /// <summary>
        /// ShowNative sets this first; a deferred show after loading happens only if it is still
        /// true at that point.
        /// </summary>
        public bool IsNeedShowNative = false;//是否需要显示插屏
        public bool IsTurnGetRed;
        public bool IsLevelUpGetRed;


        /// <summary>
        /// FIFO queue of pending popup steps. ShowRedPacket, BoomShowRedPacket and AddActionToList
        /// append to it, and DoNextAction removes and runs the head.
        /// </summary>
        private List<Action> actionList = new List<Action>();
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Must run first so every field is filled before anything reads it.
            LoadData();
            // Saves everything at each daily zero-time refresh, which also stamps the record's
            // turntable time with the current server time.
            ManagerMediator.DailyRefreshTimeManager.AddZeroObserver(()=> { SaveData(); });
            // The four clips play between muting and unmuting the Short set. The unmute must stay
            // after them, or short sounds would stay muted.
            ManagerMediator.AudioManager.SetMute(SDK.Audio.AudioManager.AudioSetType.Short, true);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Cursor);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Balloon);
            ManagerMediator.AudioManager.SetMute(SDK.Audio.AudioManager.AudioSetType.Short, false);
        }
        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
        }

        public void OnLoadData()
        {
            // Split on commas into strings; values are not converted to numbers here.
            UnlockBallCostGold = ContainerUtils.ToList(ManagerMediator.ConfigManager.BattleConstantsConfig.UnlockBallCostGold.Split(','));
            var unlockTableList = ContainerUtils.ToList(ManagerMediator.ConfigManager.BattleConstantsConfig.UnlockTable.Split(','));
            UnlockTable = new List<int>();
            // Runs Count+1 times so index 0 can hold a 0. For example, config "3,5,8" gives
            // [0,3,5,8].
            for (int i = 0; i <= unlockTableList.Count; i++)
            {
                if (i == 0)
                {
                    UnlockTable.Add(0);
                }
                else
                {
                    // i-1 maps each slot after the first back onto the config list.
                    UnlockTable.Add(unlockTableList[i - 1].ToInt());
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

        public void LoadData()
        {
            ManagerMediator.BattleGameRecord.RoleId = 3;
            var battleRoleSetting = UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role;
            // Math.Max turns a fresh record's zeroes into usable defaults: Level and Stage become
            // 1 and CurrentNum becomes 6.
            Level =  Math.Max(1, battleRoleSetting.Level);
            Stage = Math.Max(1, battleRoleSetting.Stage);
            Progress = battleRoleSetting.Progress;
            CurrentScore = battleRoleSetting.CurrentScore;
            CurrentNum = Math.Max(6, battleRoleSetting.CurrentNum);
            HighScore = battleRoleSetting.HighScore;
            // Takes the record's list references instead of copies, so these lists stay shared
            // with the record.
            BallDatas = battleRoleSetting.BallDatas;
            HaveBall = battleRoleSetting.HaveBall;
            HaveTableIcon = battleRoleSetting.HaveTableIcon;
            SelectBall = battleRoleSetting.SelectBall;
            SelectTableIcon = battleRoleSetting.SelectTableIcon;
            FirstRedPacketIsGet = battleRoleSetting.FirstRedPacketIsGet;
            HaveTable = battleRoleSetting.HaveTable;
            SelectTable = battleRoleSetting.SelectTable;
            First = battleRoleSetting.First;
            // The seed list built here is not written to the record until SaveBallData or SaveData
            // runs. SetNotFirst stops this branch on later loads.
            if (First)
            {
                BallDatas = new List<int>
                {
                    1,//生成几个
                    0,//生成类型
                    -629,//2-1
                    0,//生成类型
                    0,//2-2
                    0,//生成类型
                    0//3-1
                };
            }
        }

        /// <summary>
        /// 显示插屏
        /// </summary>
        public void ShowNative(int posy)
        {
            // Set before the readiness check so a late load callback can tell the show is still
            // wanted.
            IsNeedShowNative = true;
            if (IdiomSDKManager.readyNative())
            {
                IdiomSDKManager.isShowNative = true;
                IdiomSDKManager.showNative(posy);
            }
            else
            {
                // If nothing is ready yet, the show is deferred until loading completes. Clearing
                // IsNeedShowNative before then suppresses it.
                IdiomSDKManager.loadNative(() =>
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
        /// 初始化大转盘次数
        /// </summary>
        public void InitTurntableTimes()
        {
            // On a new day the remaining count resets to 1; on the same day it is restored from
            // the record.
            if (!ManagerMediator.SystemTimeManager.IsToday(LastTimeTurntable))
            {
                RemainTimesTurntable = 1;
            }
            else
            {
                RemainTimesTurntable = UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.RemainTimesTurntable;
            }
            // Stamping now means a second call on the same day takes the record branch.
            LastTimeTurntable = ManagerMediator.SystemTimeManager.ServerTime;
        }

        /// <summary>
        /// 小球个数
        /// </summary>
        /// <param name="num"></param>
        public void SaveCurrentNum(int num)
        {
            CurrentNum = num;
            // Stores to the record and saves at once, like the other Save methods.
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.CurrentNum = CurrentNum;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.CurrentNum = CurrentNum;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }
        /// <summary>
        /// 存储游戏关卡
        /// </summary>
        /// <param name="stage"></param>
        public void SaveStage(int stage)
        {
            Stage = stage;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.Stage = Stage;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }
        /// <summary>
        /// 存储分数
        /// </summary>
        /// <param name="score"></param>
        public void SaveScore(int score)
        {
            // Adds a delta rather than storing a total. Example: CurrentScore 40, HighScore 45,
            // SaveScore(10) gives 50 for both.
            CurrentScore += score;
            if (CurrentScore > HighScore)
            {
                HighScore = CurrentScore;
                UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.HighScore = HighScore;
            }
            // Dispatched after the model fields change but before the record is saved, so
            // listeners see the new score.
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallSetPanelScoreSignal.Dispatch();
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.CurrentScore = CurrentScore;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }
        /// <summary>
        /// 保存分数进度
        /// </summary>
        /// <param name="progress"></param>
        public void SavePrgress(int progress)
        {
            // progress is an absolute value, not a delta; the signal fires before any level-up
            // reduction.
            Progress = progress;
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallSetPanelProgressSignal.Dispatch();
            // Allows at most one level-up per call. With exp 100 and progress 250, Progress
            // becomes 150 and Level rises by 1. With a config base of 0, every call levels up,
            // including ResetData's SavePrgress(0).
            if (progress >= GetLevelBallExp())
            {
                // Stops the countdown and queues the level-up popup before Level changes.
                StopCheckRedPackage();
                ShowRedPacket();
                Progress = progress - GetLevelBallExp();
                Level++;
                Singleton<NResponder>.Instance.dispatchEvent("BallLevelRedPackRefresh", null);
                AllSDKManager.DataReport("level", Level.ToString());
            }
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.Progress = Progress;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.Level = Level;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }

        public void DoNextAction()
        {
            // Returns quietly on an empty queue.
            if (actionList.Count == 0)
            {
                return;
            }
            var action = actionList[0];
            // The head is removed before it runs, so an action that calls DoNextAction itself
            // moves on to the next entry instead of re-running.
            actionList.RemoveAt(0);
            action();
        }

        /// <summary>
        /// 通关之后弹给红包
        /// </summary>
        public void ShowRedPacket()
        {
            // If either BallModel hide flag is set, nothing is queued and no popup appears.
            if (!Singleton<Ball.BallModel>.Instance.IsAllRedpcketHide && !Singleton<Ball.BallModel>.Instance.IsNewHongbaonbi)
            {
                // Blocks raycasts until the queued action runs and lifts the block.
                Singleton<UIModel>.Instance.UIBlockRaycastShow = true;
                Action action = new Action(() =>
                {
                    this.StopCheckRedPackage();
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Win);
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    {
                        UIName = UIDefine.Name.BattleLevelUp
                    });
                    Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                });
                actionList.Add(action);
                if (_redTime < 0)
                {
                    _redTime = ConfigManager.AppInfoConfig.GetAppRedTime() * 1000;
                }
                // Example: _redTime 30000 with ServerTime only 20000 past LastGetRedPacketTime
                // means the cooldown is not complete, so the else branch runs.
                var isCDComplete = ManagerMediator.SystemTimeManager.ServerTime - LastGetRedPacketTime > _redTime;
                if (!Singleton<Ball.BallModel>.Instance.IsAllRedpcketHide && !Singleton<Ball.BallModel>.Instance.IsNewHongbaonbi && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash && isCDComplete)
                {
                    // Shows the red packet first. Its close callback drains the queue, so the
                    // level-up UI opens after the red packet closes.
                    RedPacketManager.Instance.GetADHandler(true);
                    RedPacketManager.Instance.CloseRedEnvelopeAction = () =>
                    {
                        DoNextAction();
                    };
                }
                else
                {
                    // With a red packet UI already open, the action stays queued until some other
                    // call to DoNextAction drains it.
                    if (RedPacketManager.Instance == null || !RedPacketManager.Instance.CheckRedPacketUIActive())
                    {
                        DoNextAction();
                    }
                }
            }
        }

        /// <summary>
        /// Only appends; something else must call DoNextAction to run it.
        /// </summary>
        public void AddActionToList(Action action)
        {
            actionList.Add(action);
        }

        /// <summary>
        /// 小球爆炸之后弹给红包
        /// </summary>
        public void BoomShowRedPacket()
        {
            if (!Singleton<Ball.BallModel>.Instance.IsAllRedpcketHide && !Singleton<Ball.BallModel>.Instance.IsNewHongbaonbi)
            {
                Singleton<UIModel>.Instance.UIBlockRaycastShow = true;
                // After lifting the raycast block, this action calls DoNextAction, chaining into
                // any further queued actions.
                Action action = new Action(() =>
                {
                    Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                    this.DoNextAction();
                });
                actionList.Add(action);
                var hasTimeLimit = true;//天数限制
                // Unlike ShowRedPacket, this path has no cooldown check and is gated on
                // IsNextVersion instead.
                if (!ConfigManager.AppInfoConfig.IsNextVersion() && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash && hasTimeLimit)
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
        }

        public void ShowRedPacketOnBall()
        {
            // Does nothing while any of these four battle screens is open.
            if (!UIModel.Instance.IsUIActive(UIDefine.Name.BattleLevelUp) &&
                    !UIModel.Instance.IsUIActive(UIDefine.Name.BattleEnd) &&
                    !UIModel.Instance.IsUIActive(UIDefine.Name.BattleTable) &&
                    !UIModel.Instance.IsUIActive(UIDefine.Name.BattleGeXingHua)
                    )
            {
                // Runs 3 seconds later when IsSuccess is set, otherwise with no delay. It does not
                // use the action queue and sets no close callback.
                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    var hasTimeLimit = true;
                    if (!ConfigManager.AppInfoConfig.IsNextVersion() && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash && hasTimeLimit)
                    {
                        RedPacketManager.Instance.GetADHandler(true);
                    }
                }, IsSuccess ? 3f : 0f);
            }
        }

        /// <summary>
        /// 小球数据
        /// </summary>
        /// <param name="ballDatas"></param>
        public void SaveBallData(List<int> ballDatas)
        {
            // Replaces the list reference in both the model and the record.
            BallDatas = ballDatas;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.BallDatas = ballDatas;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }
        /// <summary>
        /// 所有拥有的球
        /// </summary>
        /// <param name="index"></param>
        public void SaveHaveBall(int index)
        {
            HaveBall.Add(index);
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.HaveBall = HaveBall;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }
        /// <summary>
        /// 所有拥有的球图标
        /// </summary>
        /// <param name="index"></param>
        public void SaveHaveTableIcon(int index)
        {
            HaveTableIcon.Add(index);
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.HaveTableIcon = HaveTableIcon;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }
        /// <summary>
        /// 当前选择的球
        /// </summary>
        /// <param name="index"></param>
        public void SaveSelectBall(int index)
        {
            SelectBall = index;
            // Reports the skin choice before saving it.
            AllSDKManager.UseSkinReport(SelectBall.ToString());
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.SelectBall = SelectBall;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }
        /// <summary>
        /// 当前选择的球图标
        /// </summary>
        /// <param name="index"></param>
        public void SaveSelectTableIcon(int index)
        {
            SelectTableIcon = index;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.SelectTableIcon = SelectTableIcon;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }
        /// <summary>
        /// 当前选择的桌面
        /// </summary>
        /// <param name="index"></param>
        public void SaveSelectTable(int index)
        {
            SelectTable = index;
            AllSDKManager.UseTableReport(SelectTable.ToString());
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.SelectTable = SelectTable;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
            // Applies the table skin only after the choice has been saved.
            BattleManager.Instance.ChangeSkin(SelectTable);
        }
        /// <summary>
        /// 所有拥有的桌面
        /// </summary>
        /// <param name="index"></param>
        public void SaveHaveTable(int index)
        {
            HaveTable.Add(index);
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.HaveTable = HaveTable;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public void ResetData()
        {
            Progress = 0;
            // Clears in place, so a list still shared with the record is cleared there too. Level
            // and HighScore are kept.
            BallDatas.Clear();
            CurrentScore = 0;
            CurrentNum = 6;
            // Goes through SavePrgress so the progress signal and level check run, then SaveData
            // writes everything else.
            SavePrgress(0);
            SaveData();
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallSetPanelBallNumSignal.Dispatch();
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallSetPanelProgressSignal.Dispatch();
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallSetPanelScoreSignal.Dispatch();
        }

        public void ResetBallData()
        {
            // The null-conditional lets this run before LoadData has set the list.
            BallDatas?.Clear();
        }

        public void SetNotFirst()
        {
            First = false;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.First = false;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveData()
        {
            // Copies every persisted field into the record and then saves. The forwarding
            // properties read BallModel's current values.
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.Gold = Gold;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.Level = Level;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.Progress = Progress;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.CurrentNum = CurrentNum;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.CurrentScore = CurrentScore;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.HighScore = HighScore;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.BallDatas = BallDatas;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.HaveBall = HaveBall;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.HaveTableIcon = HaveTableIcon;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.SelectBall = SelectBall;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.SelectTableIcon = SelectTableIcon;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.HaveTable = HaveTable;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.SelectTable = SelectTable;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.ColorBall = ColorBall;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.Boom = Boom;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.FirstRedPacketIsGet = FirstRedPacketIsGet;
            // Writes the current server time rather than the property's value, so
            // InitTurntableTimes on the next load sees today.
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.LastTimeTurntable = ManagerMediator.SystemTimeManager.ServerTime;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.RemainTimesTurntable = RemainTimesTurntable;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.TurntableTimes = TurntableTimes;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Role.TurntableRewardTimes = TurntableRewardTimes;
            UnitySingletonPersistent<UnitySDKManager>.Instance.BattleGameRecord.Save();
            // BallModel saves itself after the record.
            Singleton<Ball.BallModel>.Instance.SaveData();
        }

        public int GetLevelBallExp()
        {
            // The same config value for every level; it does not depend on Level.
            return ManagerMediator.ConfigManager.BattleConstantsConfig.BallLevelEXPBase;
        }

        /// <summary>
        /// Ids 1, 3 and 4 map to gold, color balls and booms. Other ids change nothing but still
        /// save and fire the coin signal. The int cast truncates, so 2.9 adds 2.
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

            SaveData();
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallSetPanelCoinSignal.Dispatch();
        }

        public void RedPckageInit()
        {
            LogManager.LogError("red init");
            // Skips all setup under IsNextVersion or when no red packet manager exists.
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                return;
            }
            if (RedPacketManager.Instance == null)
            {
                return;
            }
            RedPacketManager.Instance.SetWaitOpenTriggerInterval(10);
            var redValue = IdiomSDKManager.GetRedValue();
            RedPacketManager.Instance.SetMaxCashLimit(redValue);
            RedPacketManager.Instance.IsOpenLog(true);
            // Limits and logging are set first; Init then gets the custom listener, the config red
            // time and 10.
            RedPacketManager.Instance.Init(new RedPacketListenerCustom(), ConfigManager.AppInfoConfig.GetAppRedTime(), 10);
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

        public void RestartCheckRedPackageTime()
        {
            LogManager.LogWarning("RestartCheckRedPackageTime");
            LastOperationTime = ManagerMediator.SystemTimeManager.ServerTime;
            // Keeps a paused remainder when it is nonzero. For example, 12 left means the next
            // check comes 12 seconds after now; 0 means a full config interval.
            LastRedRemainTime = LastRedRemainTime == 0 ? ConfigManager.AppInfoConfig.GetAppRedTime() : LastRedRemainTime;
            CheckRedPackageByTime();
        }

        public void RestartWaitOpenCheckRedPackageTime()
        {
            LogManager.LogWarning("RestartCheckRedPackageTime");
            LastOperationTime = ManagerMediator.SystemTimeManager.ServerTime;
            // Uses a fixed 15 instead of the config interval, then schedules the same way.
            LastRedRemainTime = 15;
            CheckRedPackageByTime();
        }

        public void StopCheckRedPackage()
        {
            LogManager.LogWarning("StopCheckRedPackage");
            // LastRedRemainTime is left as the last ticked value so a restart can resume from it.
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("CheckRedPackageByTime");
        }

        public void OpenRedPackageRestartTime()
        {
            LogManager.LogWarning("OpenRedPackageStopTime");
            // Resets to a full interval before restarting, so any earlier remainder is dropped.
            LastRedRemainTime = ConfigManager.AppInfoConfig.GetAppRedTime();
            RestartCheckRedPackageTime();
        }

        /// <summary>
        /// 倒计时发红包
        /// </summary>
        public void CheckRedPackageByTime()
        {
            // Cancels any existing registration under this key before adding a new one.
            StopCheckRedPackage();

            // Example: LastOperationTime 1,000,000 and 30 remaining give a target of 1,030,000.
            var targerTime = LastOperationTime + LastRedRemainTime * 1000;
            var remainTime = ManagerMediator.SystemTimeManager.GetCurrentTimeToTargerTime(targerTime);

            // Expired: checks once, restamps, sets a full interval and recurses, which reaches the
            // scheduling branch when that interval is positive.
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
                LogManager.LogWarning("CheckRedPackageByTime remainTime,", remainTime, " LastRedRemainTime,", LastRedRemainTime);
                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("CheckRedPackageByTime", remainTime, pTime =>
                {
                    // Each tick writes the value back. At 0 the recursive call computes target =
                    // LastOperationTime, which is already past, so it takes the expired branch.
                    LastRedRemainTime = pTime;
                    if (pTime <= 0)
                    {
                        CheckRedPackageByTime();
                    }
                });
            }
        }


        void CheckRedPacket()
        {
            // Both BallModel hide flags suppress this check, as they do in ShowRedPacket.
            if (Singleton<Ball.BallModel>.Instance.IsAllRedpcketHide || Singleton<Ball.BallModel>.Instance.IsNewHongbaonbi)
            {
                return;
            }

            var isHaveRedCash = RedPacketManager.Instance.isHaveRedCash;

            if (isHaveRedCash)
            {
                // When cash is available but IsClickOpen is set, nothing happens.
                if (!RedPacketManager.Instance.IsClickOpen)
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.HongBaoLaiLa);
                    RedPacketManager.Instance.GetADHandler(false);
                    // Plays the sound and shows the red packet without drop-out, then creates the
                    // red packet cube in the scene.
                    BattleManager.Instance.CreateRedPacketCube();
                    return;
                }
            }
            else
            {
                // With no cash available, asks the manager to check again.
                RedPacketManager.Instance.CheckRedPacket();
            }
        }

        public void NoRedPackCheck()
        {
            LogManager.LogWarning("server return no have redpacket, request again");
            // Removes any earlier retry so only one 10-tick retry under this key is left; it calls
            // CheckRedPacket once when the timer reaches 0.
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("NoRedCheckRedPackageByTime");
            Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("NoRedCheckRedPackageByTime", 10, (int pTime) =>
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

        public void AddCloseOpenTime()
        {
            ++CloseRedPacketTimes;
            // Every third close tries an interstitial, and the counter resets whether or not one
            // was ready.
            if (CloseRedPacketTimes == 3)
            {
                CloseRedPacketTimes = 0;

                if (IdiomSDKManager.readyInterstitialAd())
                {
                    AllSDKManager.FullScreenReport("show", "closeRed");
                    IdiomSDKManager.showInterstitialAdNow();
                }
                else
                {
                    LogManager.Log(new object[]
                    {
                        "====dont have interstitialAd===="
                    });
                    // Only starts a load with no callback, so nothing shows this round; the next
                    // try comes after three more closes.
                    IdiomSDKManager.loadInterstitialAd(null);
                }
            }
        }

        public int GetTurntableIndex()
        {
            // Weighted pick over turntable rows that returns TemplateId-1. The loop repeats while
            // no row was hit or the picked row has no weight.
            int index = -1;
            while ( index == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateBattleZhuanPan>(index + 1).Weight <= 0)
            {
                // Unity's int Range excludes the max, giving 0 to WeightTotle-1. If WeightTotle is
                // more than the sum of positive weights, a miss leaves index at -1 and the loop
                // draws again.
                var random = UnityEngine.Random.Range(0, TableTemplateBattleZhuanPan.WeightTotle);
                var wight = 0;
                var isDone = false;
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateBattleZhuanPan>((tableRow) =>
                {
                    if (tableRow.Weight <= 0) return;
                    wight += tableRow.Weight;
                    // Rows with weight 1, 2 and 3 hold 10, 0 and 30: random 25 passes at
                    // cumulative 40 and gives index 2. isDone keeps the first hit while the
                    // foreach runs to the end.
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
