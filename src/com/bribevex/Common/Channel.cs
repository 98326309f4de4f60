namespace com.bribevex.Common
{
    /// <summary>
    /// 渠道表（channel）的Id，由表格生成
    /// </summary>
    public enum Channel
    {
        Default = 1,
    }
}
