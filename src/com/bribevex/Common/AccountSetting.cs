namespace com.bribevex.Common
{
    /// <summary>
    /// All three fields start null and stay null until assigned, so readers must handle null.
    /// </summary>
    public class AccountSetting : JsonData
    {
        public string LastChannel = null; // 可能存在匿名登录，所以需要记录。
        public string LastPassword = null; // 执行账号 登录，需要记录上一个password

        public SDKData SDKData = null; // 热云 点拨存储这些信息 这里没有办法自动处理，需要外部赋值以及传送
    }
}
