/*
 * Row template holding one text column after the template id; import does nothing further.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateWrongTextDict : TableTemplateBase
    {
        public string Content;

		public TableTemplateWrongTextDict(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref Content);
		}

		public override void PostImportData()
		{
		}
    }
}
