namespace com.bribevex.Common
{
    /// <summary>
    /// 按前驱串成链的数据：Pre 是前一个的Id，Current 是自己的Id
    /// </summary>
    public interface IPreOrdered<T>
    {
        T Pre { get; }

        T Current { get; }
    }
}
