/*
 * Declares contracts for table templates that expose an id and a line index and map their fields
 * through ITableSerializer.
 */
namespace com.bribevex.Common
{
    public interface ITableTemplateBase : IData
    {
        int TemplateId { get; }
        int LineIndex { get; }
        void MapData(ITableSerializer s);
    }

    public interface ITableTemplateEnum
    {
        string EnumString { get; }
        string Comment { get; }
    }
}
