using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 红包掠夺的记录集合：序号 → 掠夺数据（敌人、被掠夺、掠夺记录），随角色设置存档
    /// </summary>
    [Serializable]
    public class RedPacketPlunderCollectionSerializableDictionary : QuickSerializableSortedDictionary<int, RoleSetting.RedPacketPlunderData>
    {
    }
}
