/*
 * Maps a ball level row, which holds only BallExp after the base columns; PostImportData does
 * nothing for it.
 */
using com.bribevex.Common;

namespace com.bribevex.Common
{
    public class TableTemplateBallLevel : TableTemplateBase
    {
        public int BallExp;

        public TableTemplateBallLevel(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref BallExp);
        }

        public override void PostImportData()
        {
        }
    }
}
