using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 渠道 SDK（热云、点拨等）登录后交给游戏保存的数据；随账号配置一起存档，由外部赋值和传送
    /// </summary>
    [Serializable]
    public class SDKData
    {
    }
}
