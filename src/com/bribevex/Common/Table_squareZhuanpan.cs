/*
 * Row template with an item id, a float count and a weight. Each row's Weight is added to the
 * static WeightTotle, so after import it holds the sum over all rows. Nothing here resets it.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateSquareZhuanPan : TableTemplateBase
    {
        public int ItemId;
        public float Count;
        public int Weight;

        public static int WeightTotle = 0;
		public TableTemplateSquareZhuanPan(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref ItemId);

			s.Parse(LineIndex, ref Count);

			s.Parse(LineIndex, ref Weight);
		}

		public override void PostImportData()
		{
            WeightTotle += Weight;
		}
    }
}
