using System.Collections.Generic;
using com.bribevex.Context.Game.Ball;

namespace com.bribevex.Common
{
    /// <summary>
    /// 玩家账号配置
    /// </summary>
    public class RoleSetting : JsonData
    {
        /// <summary>
        /// Marked serializable so entries survive being stored in the
        /// RedPacketPlunderCollectionSerializableDictionary fields that are saved with this
        /// setting.
        /// </summary>
        [System.Serializable]
        public class RedPacketPlunderData
        {
            public string PlayerID;//玩家id
            public float MoneyNum;//红包金额
            public bool IsPlunder;//是否掠夺过
            public bool IsSuccess;//掠夺是否成功
            /// <summary>
            /// Kept as a long, like the other time fields here (LastTimeRedPacketPlunder,
            /// LastLoginTime); 0 is the constructor default.
            /// </summary>
            public long Time;//掠夺时间
            public float ChangeMoneyNum;//改变金额

            /// <summary>
            /// Only the player id and amount are required. The defaults describe an entry that has
            /// not been plundered yet: not successful, Time 0 and no amount change.
            /// </summary>
            public RedPacketPlunderData(string _playerID, float _moneyNum,bool _isPlunder = false, bool _isSuccess = false,long _time = 0, float _changeMoneyNum = 0)
            {
                PlayerID = _playerID;
                MoneyNum = _moneyNum;
                IsPlunder = _isPlunder;
                IsSuccess = _isSuccess;
                Time = _time;
                ChangeMoneyNum = _changeMoneyNum;
            }
        }

        #region Variables

        /// <summary>
        /// 账号一级ID
        /// </summary>
        public int ServerId;

        /// <summary>
        /// 玩家账号私聊记录
        /// </summary>
        public ChatPrivateSerializableDictionary ChatPrivateDictionary;

        /// <summary>
        /// 玩家当前等级
        /// </summary>
        public int Level;

        /// <summary>
        /// 玩家当前进度
        /// </summary>
        public int Progress;

        /// <summary>
        /// 玩家当前关第几颗球
        /// </summary>
        public int CurrentNum;

        /// <summary>
        /// 玩家最高分
        /// </summary>
        public int HighScore;

        /// <summary>
        /// 玩家当前总分
        /// </summary>
        public int CurrentScore;

        /// <summary>
        /// 金币
        /// </summary>
        public int Gold;

        /// <summary>
        /// 球的数据
        /// </summary>
        public List<BallData> BallDatas;

        /// <summary>
        /// 拥有的球
        /// </summary>
        public List<int> HaveBall;

        /// <summary>
        /// 拥有的背景音乐
        /// </summary>
        public List<int> HaveTableIcon;

        /// <summary>
        /// 选择的球
        /// </summary>
        public int SelectBall;

        /// <summary>
        /// 选择的背景音乐
        /// </summary>
        public int SelectTableIcon;

        /// <summary>
        /// 拥有的背景
        /// </summary>
        public List<int> HaveTable;

        /// <summary>
        /// 选择的背景
        /// </summary>
        public int SelectTable;

        /// <summary>
        /// 手册数量
        /// </summary>
        public int HintCount;

        /// <summary>
        /// 解锁数量
        /// </summary>
        public int DeblockingCount;

        /// <summary>
        /// 引导第一次领取红包
        /// </summary>
        public bool FirstRedPacketIsGet;

        /// <summary>
        /// 上一次抽奖的时间
        /// </summary>
        public long LastTimeTurntable;

        /// <summary>
        /// 打开的弹框id
        /// </summary>
        public int PromotePopupId;

        /// <summary>
        /// 还剩余抽奖次数（每天12点刷新）
        /// </summary>
        public int RemainTimesTurntable;

        /// <summary>
        /// 第一关新手引导
        /// </summary>
        public bool BeginnerGuidFirstLevel;

        /// <summary>
        /// 手册第一个界面按钮引导
        /// </summary>
        public bool BeginnerGuidFirstDeblocking;

        /// <summary>
        /// 手册第六个界面位置图引导
        /// </summary>
        public bool BeginnerGuidFirstError;

        /// <summary>
        /// 第一个卡彩球对话窗口
        /// </summary>
        public bool BeginnerGuidFirstAnswer;

        /// <summary>  
        /// 抽奖的次数
        /// </summary>
        public int TurntableTimes;

        /// <summary>
        /// 抽奖的领取红包次数
        /// </summary>
        public int TurntableRewardTimes;

        /// <summary>
        /// 彩球数
        /// </summary>
        public int ColorBall;

        /// <summary>
        /// 炸弹球个数
        /// </summary>
        public int Boom;

        /// <summary>
        /// 看过的视频数量
        /// </summary>
        public int ShowVideoCount;

        /// <summary>
        /// 打开红包的次数
        /// </summary>
        public int OpenRedPacketCount;

        /// <summary>
        /// 上一次抽奖的时间
        /// </summary>
        public long LastGetChouJiangTime;

        /// <summary>
        /// 是否展示协议
        /// </summary>
        public bool HaveAgreement;

        /// <summary>
        /// VIP日签到功能的领取次数
        /// </summary>

        public int signNum;

        /// <summary>
        /// VIP日签到功能记录的领取时间
        /// </summary>
        public string signData;

        /// <summary>
        /// 是否设置玩家掠夺唯一ID
        /// </summary>
        public bool IsSetPlayerID;
        /// <summary>
        /// 是否设置敌人数据
        /// </summary>
        public bool IsSetEnemyData;
        /// <summary>
        /// 玩家掠夺唯一ID
        /// </summary>
        public string PlayerID;
        /// <summary>
        /// 当前卡池里面的金额数量
        /// </summary>
        public float CurPoolAmount;
        /// <summary>
        /// 敌人数据
        /// </summary>
        public RedPacketPlunderCollectionSerializableDictionary RedPacketPlunderEnemyDictionary;
        /// <summary>
        /// 被掠夺数据
        /// </summary>
        public RedPacketPlunderCollectionSerializableDictionary RedPacketPlunderRobbedDictionary;
        /// <summary>
        /// 上次被掠夺数据
        /// </summary>
        public RedPacketPlunderCollectionSerializableDictionary LastRedPacketPlunderRobbedDictionary;
        /// <summary>
        /// 记录掠夺数据
        /// </summary>
        public RedPacketPlunderCollectionSerializableDictionary RedPacketPlunderRecordDictionary;
        /// <summary>
        /// 还剩余红包掠夺次数（每天检视刷新）
        /// </summary>
        public int RemainTimesRedPacketPlunder;
        /// <summary>
        /// 上次红包掠夺时间
        /// </summary>
        public long LastTimeRedPacketPlunder;
        public long RecoverRedPacketPlunderAddTimesEndTime;
        /// <summary>
        /// 上次登录时间//判断是否是第二天
        /// </summary>
        public long LastLoginTime;
        /// <summary>
        /// 上次登录服务器时间//判断是否是第二天
        /// </summary>
        public long LastLoginServerTime;
        /// <summary>
        /// 上次昨天被掠夺列表的数量
        /// </summary>
        public int LastRobbedListNum;
        /// <summary>
        /// 是否为当天随机刷新出来的玩家数量
        /// </summary>
        public bool IsRandomCurDayNums;
        /// <summary>
        /// 当天被掠夺次数
        /// </summary>
        public List<string> TodayRobbedTimesList;
        /// <summary>
        /// 昨日被掠夺次数
        /// </summary>
        public List<string> LastTimeRobbedTimesList;
        #endregion Variables


        /// <summary>
        /// Every collection is created here, so a newly made setting never holds a null list or
        /// dictionary and callers can add to them without checks.
        /// </summary>
        public RoleSetting()
        {
            // Starts at -1 rather than the int default 0, so a fresh setting does not carry server
            // id 0.
            ServerId = -1;
            ChatPrivateDictionary = new ChatPrivateSerializableDictionary();
            BallDatas = new List<BallData>();
            // Each owned list starts with 0 because SelectBall, SelectTableIcon and SelectTable
            // default to 0. This keeps the default selection inside the owned list.
            HaveBall = new List<int>{0 };
            HaveTableIcon = new List<int> { 0 };
            HaveTable = new List<int> { 0 };
            // The four plunder dictionaries are separate instances. If they shared one, enemy,
            // robbed, last-robbed and record entries with the same int key would overwrite each
            // other.
            RedPacketPlunderEnemyDictionary = new RedPacketPlunderCollectionSerializableDictionary();
            RedPacketPlunderRobbedDictionary = new RedPacketPlunderCollectionSerializableDictionary();
            LastRedPacketPlunderRobbedDictionary = new RedPacketPlunderCollectionSerializableDictionary();
            RedPacketPlunderRecordDictionary = new RedPacketPlunderCollectionSerializableDictionary();
            // Both robbed-times lists start empty rather than null, so Count and Add work on a new
            // account.
            TodayRobbedTimesList = new List<string>();
            LastTimeRobbedTimesList = new List<string>();
        }

    }
}
