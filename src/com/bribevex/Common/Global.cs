using System.Text;

namespace com.bribevex.Common
{
    /// <summary>
    /// 全局共用的常量
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// 写文本文件用的UTF8编码（不带BOM）
        /// </summary>
        public static readonly Encoding UTF8 = new UTF8Encoding(false);
    }
}
