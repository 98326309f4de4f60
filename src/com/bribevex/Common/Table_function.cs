/*
 * Row template of template id, OpenLevel and an Info string, read in that order; import needs no
 * further step.
 */
namespace com.bribevex.Common
{
    public class TableTemplateFunction : TableTemplateBase
    {
        public int OpenLevel;
        public string Info;

        public TableTemplateFunction(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);

            s.Parse(LineIndex, ref OpenLevel);

            s.Parse(LineIndex, ref Info);
        }

        public override void PostImportData()
        {
        }
    }
}
