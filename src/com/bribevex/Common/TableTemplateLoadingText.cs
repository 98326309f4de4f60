
/*
 * Maps a loading hint row: one column after the base ones is skipped, then HintId is read, and
 * LanguageManager turns it into text whenever Hint is read.
 */
namespace com.bribevex.Common
{
    public class TableTemplateLoadingText : TableTemplateBase
    {
        public int HintId;
        public string Hint { get { return LanguageManager.ToContent(HintId); } }
        public TableTemplateLoadingText(int lineIndex) : base(lineIndex)
        {

        }
        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref HintId);
        }
        public override void PostImportData()
        {

        }
    }
}
