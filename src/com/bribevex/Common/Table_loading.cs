/*
 * Row template with two string columns after the template id, the left icon and then the right
 * icon.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateLoading : TableTemplateBase
    {
        public string IconLeft;
		public string IconRight;
		public TableTemplateLoading(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref IconLeft);
			
			s.Parse(LineIndex, ref IconRight);
		}

		public override void PostImportData()
		{
		}
    }
}
