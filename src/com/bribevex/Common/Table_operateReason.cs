/*
 * Each imported row adds itself to the static OperateReasons list once its name and description
 * are read. The list therefore holds every row object in import order, and nothing here clears it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateOperateReason : TableTemplateBase
    {
        public static List<TableTemplateOperateReason> OperateReasons = new List<TableTemplateOperateReason>();
        public string Name;
        public string Desc;


		public TableTemplateOperateReason(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref Name);
			s.Parse(LineIndex, ref Desc);
		}

		public override void PostImportData()
		{
            OperateReasons.Add(this);
		}
    }
}
