/*
 * Maps an idiom row whose text columns are stored as language ids; LanguageManager turns each id
 * into text when its property is read. PinYin and Icon are plain strings.
 */
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public class TableTemplateDianGuWord : TableTemplateBase
    {
        public int IdiomId;
        public string Idiom { get { return LanguageManager.ToContent(IdiomId); } }
        public string PinYin;
        public int AuthorId;
        public string Author { get { return LanguageManager.ToContent(AuthorId); } }
        public int ExplainId;
        public string Explain { get { return LanguageManager.ToContent(ExplainId); } }
        public int SourceId;
        public string Source { get { return LanguageManager.ToContent(SourceId); } }
        public int DianGuId;
        public string DianGu { get { return LanguageManager.ToContent(DianGuId); } }
        public string Icon;

        /// <summary>
        /// Filled by PostImportData with one entry per imported row, in the order rows are
        /// processed; nothing here clears it, so a second post-import pass would add every row
        /// again.
        /// </summary>
        public readonly static List<TableTemplateDianGuWord> IdiomDianGuList = new List<TableTemplateDianGuWord>();

        public TableTemplateDianGuWord(int lineIndex) : base(lineIndex)
		{
		}

        public override void MapData(ITableSerializer s)
		{
			base.MapData(s);
            // Skipped columns sit before IdiomId, AuthorId, ExplainId, SourceId and DianGuId;
            // removing a SkipField shifts every later field by one column.
            s.SkipField(LineIndex);
			s.Parse(LineIndex, ref IdiomId);
            s.Parse(LineIndex, ref PinYin);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref AuthorId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref ExplainId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref SourceId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref DianGuId);
            s.Parse(LineIndex, ref Icon);
        }

        public override void PostImportData()
        {
            IdiomDianGuList.Add(this);
        }
    }
}
