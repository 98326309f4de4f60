/*
 * Row template read as name, then taskTime, rewardNum and videoRewardNum as ints; import does
 * nothing further.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplatePiggyBankWork : TableTemplateBase
    {
        public string name;
        public int taskTime;
        public int rewardNum;
        public int videoRewardNum;

        public TableTemplatePiggyBankWork(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);
            s.Parse(LineIndex, ref name);
            s.Parse(LineIndex, ref taskTime);
            s.Parse(LineIndex, ref rewardNum);
            s.Parse(LineIndex, ref videoRewardNum);
        }

		public override void PostImportData()
		{
		}
    }
}
