/*
 * One element of a repeated column group in a table row, which can be read, skipped or checked for
 * validity.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 表格里一组重复列中的一个元素：读入、跳过、是否有效
    /// </summary>
    public interface ITableDataArrayElement
    {
        void MapData(ITableSerializer s, int lineIndex);

        void SkipField(ITableSerializer s, int lineIndex);

        bool Valid { get; }
    }
}
