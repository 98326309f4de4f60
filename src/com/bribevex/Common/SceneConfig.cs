using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 场景配置（配置包里名字不在配置定义表中、也不以FuBen开头的配置）
    /// </summary>
    [Serializable]
    public class SceneConfig : JsonData
    {
    }
}
