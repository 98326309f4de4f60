/*
 * Abstract row template that reads GroupId and then DangWeiId after the base id column. Subclasses
 * that add columns call this MapData before reading their own.
 */
namespace com.bribevex.Common
{
    public abstract class TableTemplateLimitTimeActivity : TableTemplateBase
    {
        public int GroupId;
        public int DangWeiId;

        public TableTemplateLimitTimeActivity(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);

            s.Parse(LineIndex, ref GroupId);
            s.Parse(LineIndex, ref DangWeiId);
        }

        public override void PostImportData()
        {
        }
    }
}
