/*
 * Row template with an item id, a float count, a weight and a description string, read in that
 * order. PostImportData adds each Weight to the static WeightTotle, so after import it holds the
 * sum of all rows' weights.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateZhuanPan : TableTemplateBase
    {
        public int ItemId;
        public float Count;
        public int Weight;
        public static int WeightTotle = 0;
        public string desCrip;

  		public TableTemplateZhuanPan(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref ItemId);

			s.Parse(LineIndex, ref Count);

			s.Parse(LineIndex, ref Weight);
			s.Parse(LineIndex, ref desCrip);
		}

		public override void PostImportData()
		{
            WeightTotle += Weight;
		}
    }
}
