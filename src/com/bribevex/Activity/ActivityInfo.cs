/*
 * Holds the server-side shape of activity data. A daily task record carries its type twice: as a
 * name string for transport and as a DailyTaskType value for code. ConvertEnum rebuilds the enum
 * from the name after deserialization.
 */
using System;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 活动数据的服务器格式
    /// </summary>
    public static class ActivityInfo
    {
        /// <summary>
        /// 一项每日任务的进度：服务器下发任务类型的名字（taskType），收到后 ConvertEnum 转成枚举
        /// </summary>
        [Serializable]
        public class ServerDailyTaskData
        {
            /// <summary>
            /// 任务类型的名字（DailyTaskType 的成员名）
            /// </summary>
            public string taskType;

            /// <summary>
            /// 当前完成的数量
            /// </summary>
            public int curNumber;

            /// <summary>
            /// 任务类型
            /// </summary>
            public DailyTaskType dailyTaskType;

            public ServerDailyTaskData()
            {
            }

            /// <summary>
            /// Fills both forms so that taskType matches the enum member name; for example,
            /// VIDEO_VIEW gives "VIDEO_VIEW".
            /// </summary>
            public ServerDailyTaskData(DailyTaskType dailyTaskType, int curNumber)
            {
                this.dailyTaskType = dailyTaskType;
                this.taskType = dailyTaskType.ToString();
                this.curNumber = curNumber;
            }

            /// <summary>
            /// 把任务类型的名字转成枚举
            /// </summary>
            public void ConvertEnum()
            {
                DailyTaskType type;
                // A null, empty or unknown name leaves dailyTaskType unchanged. Enum.TryParse also
                // accepts numeric strings and is case-sensitive here.
                if (!string.IsNullOrEmpty(taskType) && Enum.TryParse(taskType, out type))
                {
                    dailyTaskType = type;
                }
            }
        }
    }
}
