/*
 * Row template with an amount as a float followed by an int charge id; import does nothing
 * further.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateListPocketMoney : TableTemplateBase
    {

        public float money;
        public int chargeID;


        public TableTemplateListPocketMoney(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref money);
			s.Parse(LineIndex, ref chargeID);
		}

		public override void PostImportData()
		{
        }

    }
}
