/*
 * Maps a message box definition: an enum name, the UI it belongs to, and title, body, warning and
 * button texts. The texts are kept as language ids that LanguageManager resolves on each property
 * read, and an IsClose flag comes last.
 */
using UnityEngine;
using com.bribevex.Context.UI;

namespace com.bribevex.Common
{
    public class TableTemplateMessageBox : TableTemplateBase, ITableTemplateEnum
    {
        public string EnumString { get { return _enumString; } }
        /// <summary>
        /// Comment resolves Content1 at call time, so its text depends on the current language.
        /// </summary>
        public string Comment { get { return Content1; } }
        public UIDefine.Name UIName;
        public int TitleId;
        public string Title { get { return LanguageManager.ToContent(TitleId); } }
        public int Content1Id;
        public string Content1 { get { return LanguageManager.ToContent(Content1Id); } }
        public int Content2Id;
        public string Content2 { get { return LanguageManager.ToContent(Content2Id); } }
        public int WarningContentId;
        public string WarningContent { get { return LanguageManager.ToContent(WarningContentId); } }
        public int ConfirmTextId;
        public string ConfirmText { get { return LanguageManager.ToContent(ConfirmTextId); } }
        public int CancelTextId;
        public string CancelText { get { return LanguageManager.ToContent(CancelTextId); } }
        public bool IsClose;

        private string _enumString;

        public TableTemplateMessageBox(int lineIndex) : base(lineIndex)
        {
        }
        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref _enumString);
            s.Parse(LineIndex, ref UIName, TypeUtils.GetEnumInvalid<UIDefine.Name>());
            // A skipped column comes before each text id, and Content2Id has two; the calls must
            // match the column order exactly, or every later field reads the wrong column.
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref TitleId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref Content1Id);
            s.SkipField(LineIndex);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref Content2Id);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref WarningContentId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref ConfirmTextId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref CancelTextId);
            s.Parse(LineIndex, ref IsClose);
        }
    }
}
