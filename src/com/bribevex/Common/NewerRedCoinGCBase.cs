using System;
using com.bribevex.SDK.Http;

namespace com.bribevex.Common
{
    /// <summary>
    /// 红包币服务器回复的基类：errorCode 不为 0 时表示出错（错误文字见错误码表）
    /// </summary>
    [Serializable]
    public class NewerRedCoinGCBase : GCBase
    {
        public int errorCode;
    }
}
