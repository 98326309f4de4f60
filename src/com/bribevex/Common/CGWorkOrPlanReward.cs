/*
 * Request to collect wages for one task. The task id given to the constructor is its only payload
 * besides the base type.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 领取员工或者策划工作的工资（消息类型 TASK_REWARD）
    /// </summary>
    public class CGWorkOrPlanReward : NewerRedCoinCGBase
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        public int taskId;

        public CGWorkOrPlanReward(int _taskId) : base(NewerRedCoinMessageType.WorkOrPlanReward)
        {
            this.taskId = _taskId;
        }
    }
}
