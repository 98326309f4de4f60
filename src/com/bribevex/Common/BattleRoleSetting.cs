/*
 * Plain per-role save record serialized to JSON by the game record classes. Fields start from
 * usable defaults: ServerId -1, First true, and the owned ball, table-icon and table lists each
 * holding id 0, with the matching selection fields at 0.
 */
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// *设置或气质：存储每个玩家的游戏信息
    /// </summary>
    public class BattleRoleSetting : JsonData
    {
        /// <summary>
        /// -1 means no server has been recorded for this role yet.
        /// </summary>
        public int ServerId = -1; //区服Id
        public bool First = true; //玩家是否是第一次登录
        public int Level; //玩家等级
        public int Stage; //玩家阶段(关卡)
        public int Progress; //玩家进度 0:未挑战 1:空气拆除 2:重力拆除 3:路障拆除
        public int CurrentNum; //玩家当前次数

        public int HighScore; //玩家记录最高分
        public int CurrentScore; //玩家当前分数

        public int Gold; // 玩家金币

        public List<int> BallDatas = new List<int>(); //加载

        /// <summary>
        /// Starting with id 0 gives a new role an owned item that matches the default SelectBall
        /// value of 0.
        /// </summary>
        public List<int> HaveBall = new List<int> { 0 }; // 玩家拥有的球id
        public List<int> HaveTableIcon = new List<int> { 0 }; // 玩家拥有的球桌游戏内外icon
        public int SelectBall; // 玩家选择的球id
        public int SelectTableIcon; // 玩家选择的游戏内外icon

        public List<int> HaveTable = new List<int> { 0 }; // 玩家拥有的球桌
        public int SelectTable; // 玩家选择的球桌

        public bool FirstRedPacketIsGet;//玩家是否第一次领取首开红包
        public long LastTimeTurntable;//玩家最后一次转盘时间
        public int PromotePopupId;//转盘成功推广弹窗
        public int RemainTimesTurntable;//每日抽取次数
        public bool BeginnerGuidFirstLevel;
        public int TurntableTimes;//观看广告领取次数
        public int TurntableRewardTimes;//广播领取次数
        public int ColorBall=0;//极光彩色DAN
        public int Boom;//爆炸
        public int MaxRedTimes;

        public bool HasRandomReward;
        public int RandomRewardItemId;

        public int DefaultGuangBoInfoIndex;

        public int ShowVideoCount;
        public int OpenRedPacketCount;

        public long LastGetChouJiangTime;
        public bool HaveAgreement;
        /// <summary>
        /// This is the default role that BattleGameRecord.LoadRole creates when no JSON is stored
        /// for the role id.
        /// </summary>
        public BattleRoleSetting() {
            
        }
    }
}
