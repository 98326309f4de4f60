/*
 * Row template for the newer-award draw table. It adds no columns of its own, so MapData reads
 * only the base template's columns.
 */
using com.bribevex.Common;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 新人奖励抽奖表（chou_jiang）
    /// </summary>
    public class TableTemplateNewerAward : TableTemplateBase
    {
        public TableTemplateNewerAward(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
        }
    }
}
