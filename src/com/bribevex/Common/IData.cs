namespace com.bribevex.Common
{
    /// <summary>
    /// 导入的数据（表格行、配置）：导入全部数据后调用 PostImportData 做后处理
    /// </summary>
    public interface IData
    {
        void PostImportData();
    }
}
