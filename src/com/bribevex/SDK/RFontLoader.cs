/*
 * Adds a static hook to the font loader that, given any non-null transform, calls DoGarbageCollect
 * for RFontLoader.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 字体加载器
    /// </summary>
    public sealed class RFontLoader : RSimpleResourceLoader<RFontLoader, Font>
    {
        /// <summary>
        /// 界面销毁前释放字体：已没有引用的字体加载器当场释放，不等统一回收
        /// </summary>
        public static void ReleaseAllFonts(Transform transform)
        {
            if (null == transform)
            {
                return;
            }

            DoGarbageCollect<RFontLoader>();
        }
    }
}
