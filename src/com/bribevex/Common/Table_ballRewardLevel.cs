/*
 * Each imported row appends its Level to a static list shared by all rows, in import order.
 * Nothing in this class clears the list, so importing the same rows again adds them again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateBallRewardLevel : TableTemplateBase
    {
        public static List<int> RedPacketLevelList = new List<int>();
        public int Level;

		public TableTemplateBallRewardLevel(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref Level);
		}

		public override void PostImportData()
		{
            RedPacketLevelList.Add(Level);
		}
    }
}
