/*
 * Row template for a task. It reads name, then a task type into NewerRedCoinModel.TaskType,
 * passing TaskType.Default as the third argument. It then reads the reward, video reward and task
 * counts as ints.
 */
using UnityEngine;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{   
    public class TableTemplatePiggyBankTask : TableTemplateBase
    {
        public string name;
        public NewerRedCoinModel.TaskType taskType;
        public int rewardNum;
        public int videoRewardNum;
        public int taskNum;

        public TableTemplatePiggyBankTask(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);
            s.Parse(LineIndex, ref name);
            s.Parse(LineIndex, ref taskType, NewerRedCoinModel.TaskType.Default);
            s.Parse(LineIndex, ref rewardNum);
            s.Parse(LineIndex, ref videoRewardNum);
            s.Parse(LineIndex, ref taskNum);
        }

		public override void PostImportData()
		{
		}
    }
}
