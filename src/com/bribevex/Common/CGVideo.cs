/*
 * Video-watch report pairing a video type with the id of the task it counts toward. The type field
 * is a NewerRedCoinModel.VideoType, and JsonUtility serializes an enum field as its underlying
 * integer.
 */
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 观看视频统计（消息类型 VIDEO）
    /// </summary>
    public class CGVideo : NewerRedCoinCGBase
    {
        /// <summary>
        /// 视频类型（按枚举的数值发送）
        /// </summary>
        public NewerRedCoinModel.VideoType type;

        /// <summary>
        /// 任务ID
        /// </summary>
        public int taskId;

        public CGVideo(NewerRedCoinModel.VideoType _videoType, int _taskId) : base(NewerRedCoinMessageType.Video)
        {
            this.type = _videoType;
            this.taskId = _taskId;
        }
    }
}
