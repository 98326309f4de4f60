/*
 * Row template for the daily task table. It adds no columns of its own, so MapData reads only what
 * the base template reads.
 */
using com.bribevex.Common;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 开服豪礼每日任务表（kai_fu_hao_li）
    /// </summary>
    public class TableTemplateDailyTask : TableTemplateBase
    {
        public TableTemplateDailyTask(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
        }
    }
}
