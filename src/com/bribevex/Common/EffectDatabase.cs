/*
 * One row of the effect table: MapData reads the effect prefab's resource path from the given line
 * through the table serializer.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 特效表（effect）一行里的特效资源数据
    /// </summary>
    public class EffectDatabase
    {
        /// <summary>
        /// 特效预设的资源路径
        /// </summary>
        public string EffectResourcePath;

        public void MapData(ITableSerializer s, int lineIndex)
        {
            s.Parse(lineIndex, ref EffectResourcePath);
        }
    }
}
