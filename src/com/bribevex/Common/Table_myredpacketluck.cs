/*
 * Row template that keeps its item type as a raw string, with a float count and an int weight.
 * Each row's Weight is added to the static WeightTotle, giving the sum over all imported rows.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateMyRedPacketLuck : TableTemplateBase
    {
        public string ItemType;
        public float Count;
        public int Weight;

        public static int WeightTotle = 0;
		public TableTemplateMyRedPacketLuck(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref ItemType);

			s.Parse(LineIndex, ref Count);

			s.Parse(LineIndex, ref Weight);
		}

		public override void PostImportData()
		{
            WeightTotle += Weight;
		}
    }
}
