using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 已登录账号的角色信息：服务器Id → 角色名与等级，随系统设置存档
    /// </summary>
    [Serializable]
    public class AccountServerDataSerializableDictionary : QuickSerializableSortedDictionary<int, SystemSetting.AccountServerData>
    {
    }
}
