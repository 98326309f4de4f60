/*
 * Describes one UI prefab's timing report as a single CSV row, with a static header that matches
 * the row's column order.
 */
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// 一个界面预制体的性能报告：各阶段耗时（毫秒）和用到的图集，按CSV的一行输出
    /// </summary>
    public class StopWatchPrefabPerReport
    {
        public string GameObjectName;
        public long CreateUIviewTime;
        public long UiInjectTime;
        public long InstiateTime;
        public long InitAfterShowTime;
        public bool IsFull;
        public int AtlasCount;
        public List<string> AtliasNameList = new List<string>();

        /// <summary>
        /// Seven columns, in the same order that GetFileContent writes them.
        /// </summary>
        public static string GetFileHead()
        {
            return "GameObjectName,CreateUIviewTime,UiInjectTime,InstiateTime,InitAfterShowTime,AtlasCount,AtlasNames";
        }

        public string GetFileContent()
        {
            // Atlas names are joined with '|' so they fill one column, for example "A|B". A null
            // list gives an empty last column.
            return string.Join(",", GameObjectName, CreateUIviewTime, UiInjectTime, InstiateTime, InitAfterShowTime, AtlasCount,
                AtliasNameList == null ? string.Empty : string.Join("|", AtliasNameList));
        }
    }
}
