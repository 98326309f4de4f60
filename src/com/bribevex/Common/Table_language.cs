/*
 * Row of translated text. After the id it reads one string column per language into Contents, as
 * many as LanguageManager.LanguageTypeCount.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateLanguage : TableTemplateBase
    {
        public string[] Contents = new string[LanguageManager.LanguageTypeCount];

		public TableTemplateLanguage(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

            for (int i = 0; i < Contents.Length; i++)
            {
                s.Parse(LineIndex, ref Contents[i]);
            }
		}

		public override void PostImportData()
		{
		}

        /// <summary>
        /// Contents is indexed by the LanguageType's integer value, so that value must lie from 0
        /// to LanguageTypeCount minus 1 or the array access throws.
        /// </summary>
        public string GetContent(LanguageType language)
        {
            return Contents[(int)language];
        }
    }
}
