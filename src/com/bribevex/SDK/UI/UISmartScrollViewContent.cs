namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 可追加数据的滚动列表内容：在末尾追加元素而不重建已有的元素
    /// </summary>
    public class UISmartScrollViewContent : UIScrollViewContent
    {
        /// <summary> 数据在末尾新增了 addDataCount 个：生成并初始化对应的元素 </summary>
        public void AddElements(int addDataCount = 1)
        {
            AppendElements(addDataCount);
        }
    }
}
