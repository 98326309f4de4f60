/*
 * Gathers the player's progress figures. The three level properties and the red-packet balance are
 * read live from their models on every access. TotalAdsWatched is the only field, so it is the
 * only value JsonUtility saves.
 */
using System;
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.Battle;
using com.bribevex.Context.Game.Brick;
using com.bribevex.SDK.RedPacket;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 玩家的游戏明细：各小游戏的等级、红包余额取自各自的模型，累计观看广告的次数记录在本地
    /// </summary>
    [Serializable]
    public class GameDetailData
    {
        /// <summary>
        /// 累计观看广告的次数
        /// </summary>
        public int TotalAdsWatched;

        /// <summary>
        /// 台球的等级
        /// </summary>
        public int BilliardLevel
        {
            get { return Singleton<BallModel>.Instance.Level; }
        }

        /// <summary>
        /// 方块的等级
        /// </summary>
        public int SquareLevel
        {
            get { return Singleton<BrickModel>.Instance.Level; }
        }

        /// <summary>
        /// 弹球的等级
        /// </summary>
        public int BattleLevel
        {
            get { return Singleton<BattleModel>.Instance.Level; }
        }

        /// <summary>
        /// 红包余额（元）
        /// </summary>
        public float RedpacketMoney
        {
            // Falls back to 0 when RedPacketManager.Instance is null, so the balance can be read
            // before that manager exists.
            get { return null != RedPacketManager.Instance ? RedPacketManager.Instance.playerMoney : 0f; }
        }
    }
}
