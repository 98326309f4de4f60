/*
 * Row template read in column order: money as a float, then loginDays, videoCount, chargeID and
 * clockInDay as ints. Import does nothing further.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateListRedCoin : TableTemplateBase
    {

        public float money;
        public int loginDays;
        public int videoCount;
        public int chargeID;

        public int clockInDay;

        public TableTemplateListRedCoin(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref money);
			s.Parse(LineIndex, ref loginDays);
			s.Parse(LineIndex, ref videoCount);
			s.Parse(LineIndex, ref chargeID);
			s.Parse(LineIndex, ref clockInDay);

		}

		public override void PostImportData()
		{
		}

    }
}
