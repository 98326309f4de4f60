/*
 * Builds a static lookup from item id to the template id of the first imported row for that item.
 * Each row is parsed as item id, count and price.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateItemBuy : TableTemplateBase
    {
        public static Dictionary<int, int> ItemIds = new Dictionary<int, int>();
        public int ItemId;
        public int Count;
        public int Price;


		public TableTemplateItemBuy(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref ItemId);

			s.Parse(LineIndex, ref Count);

			s.Parse(LineIndex, ref Price);
		}

		public override void PostImportData()
		{
			// Later rows with the same ItemId are ignored rather than overwriting the entry. If
			// template 5 and then template 9 both have ItemId 100, the map keeps 100 → 5.
			if (!ItemIds.ContainsKey(ItemId))
            {
                ItemIds.Add(ItemId, TemplateId);
            }
		}
    }
}
