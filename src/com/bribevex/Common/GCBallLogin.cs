using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 账号登录回复：玩家的全部数据（消息类型 LOGIN）
    /// </summary>
    [Serializable]
    public class GCBallLogin : NewerRedCoinGCBase
    {
        /// <summary>
        /// 账号创建时间（毫秒时间戳）
        /// </summary>
        public long createTime;

        /// <summary>
        /// 服务器时间（毫秒时间戳）
        /// </summary>
        public long serverTime;

        /// <summary>
        /// 任务列表
        /// </summary>
        public List<BallPlayerInfo.Work> taskList;

        /// <summary>
        /// 整数数据
        /// </summary>
        public BallPlayerInfo.IntData intData;

        /// <summary>
        /// 整数列表数据
        /// </summary>
        public BallPlayerInfo.IntListData intListData;

        /// <summary>
        /// 长整数数据
        /// </summary>
        public BallPlayerInfo.LongData longData;

        /// <summary>
        /// 字符串数据
        /// </summary>
        public BallPlayerInfo.StringData stringData;

        /// <summary>
        /// 时间数据
        /// </summary>
        public BallPlayerInfo.TimeData timeData;

        /// <summary>
        /// 键值列表数据
        /// </summary>
        public BallPlayerInfo.IntKeyValueListData intKeyValueListData;

        /// <summary>
        /// 其它数据（客户端数据）
        /// </summary>
        public BallPlayerInfo.Data data;
    }
}
