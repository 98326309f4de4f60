namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 标记：字段上的 [AutoUIInject] 由 AutoUIInjectFactory 按路径从自身节点注入
    /// </summary>
    public interface IAutoInjectUI
    {
    }
}
