namespace com.bribevex.Common
{
    /// <summary>
    /// 用 Json 存取的数据（配置、存档）的标记接口
    /// </summary>
    public interface IJsonData
    {
    }
}
