using com.bribevex.Context.Game.GuangBo;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// 公告跑马灯
    /// </summary>
    public class TopNoticeObject
    {
        ///<summary>
        /// 实际内容
        ///</summary>
        public string _content;
    }
}
