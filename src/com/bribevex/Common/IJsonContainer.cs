namespace com.bribevex.Common
{
    /// <summary>
    /// 用 Json 存取的 T 元素容器的标记接口
    /// </summary>
    public interface IJsonContainer<T>
    {
    }
}
