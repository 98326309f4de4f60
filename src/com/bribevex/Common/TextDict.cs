/*
 * Maps TextDictType names to row ids in the TextDict table and returns their text. ReInit must run
 * after the tables are loaded; until then, or when the table is empty, UnInitOrNull is true and
 * every lookup returns an empty string.
 */
using System.Collections.Generic;


namespace com.bribevex.Common
{
    public class TextDict
    {
        private readonly Dictionary<string, int> _textDict;

        public TextDict()
        {
            _textDict = new Dictionary<string, int>();
        }

        public void ReInit()
        {
            _textDict.Clear();
            // Keys are the enum name for each row id, e.g. the member with value 5 maps its name
            // to row 5; an id with no named member keys by its number as text.
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateTextDict>((tableTemplate) =>
            {
                _textDict.Add(((TextDictType) tableTemplate.TemplateId).ToString(), tableTemplate.TemplateId);
            });
        }

        public bool UnInitOrNull()
        {
            if (_textDict == null || _textDict.Count == 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Unknown keys give an empty string instead of logging.
        /// </summary>
        public string GetString(string key)
        {
            if (_textDict.ContainsKey(key))
            {
                return ManagerMediator.DataManager.GetTableData<TableTemplateTextDict>(_textDict[key]).GetText();
            }

            return string.Empty;
        }

        public string GetString(TextDictType textInfo)
        {
            return GetString(textInfo.ToString());
        }

        public string GetString(TextDictType textInfo, params object[] param)
        {
            var myString = this.GetString(textInfo);
            // Calling with no extra arguments passes an empty array rather than null, so
            // formatting still runs; only an explicit null skips it.
            if (param == null)
            {
                return myString;
            }
            return StringUtils.FormatUIString(myString, param);
        }
    }
}
