using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 登录后公告配置（affiche_after_login）
    /// </summary>
    [Serializable]
    public class AfficheAfterLoginConfig : JsonData
    {
    }
}
