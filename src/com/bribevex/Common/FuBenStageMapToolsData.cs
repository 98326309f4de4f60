using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 副本关卡地图配置（配置包里以FuBen开头的配置）
    /// </summary>
    [Serializable]
    public class FuBenStageMapToolsData : JsonData
    {
    }
}
