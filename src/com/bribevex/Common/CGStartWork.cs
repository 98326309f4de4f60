/*
 * Request that starts a work task. The task id passed to the constructor is its only payload
 * besides the base type.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 开始打工（开启员工等倒计时）（消息类型 TASK_WORK）
    /// </summary>
    public class CGStartWork : NewerRedCoinCGBase
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        public int taskId;

        public CGStartWork(int _taskId) : base(NewerRedCoinMessageType.StartWork)
        {
            this.taskId = _taskId;
        }
    }
}
