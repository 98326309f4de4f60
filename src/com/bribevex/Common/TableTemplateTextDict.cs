/*
 * Maps a text row: an enum name followed by one column per language, stored in Contents by
 * language index.
 */
using UnityEngine;

namespace com.bribevex.Common
{
	public class TableTemplateTextDict : TableTemplateBase, ITableTemplateEnum
	{
		public string EnumString { get { return Enum; } }
        public string Comment { get { return Contents[0]; } }

		public string Enum;
		public string[] Contents = new string[LanguageManager.LanguageTypeCount];

		public TableTemplateTextDict(int lineIndex) : base(lineIndex) { }

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref Enum);

			for (int i = 0; i < Contents.Length; i++)
			{
				s.Parse(LineIndex, ref Contents[i]);
			}
		}

        /// <summary>
        /// Picks the text for the current LanguageType, while Comment always shows the first
        /// language's entry.
        /// </summary>
        public string GetText()
        {
            return Contents[(int)LanguageManager.LanguageType];
        }
    }
}
