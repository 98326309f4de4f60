using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 可嵌图片和链接的文字（文字里的 quad / 链接标签由 StringUtils.FormatImage / FormatLink 生成）；
    /// IsGrey 为 true 时按灰色生成文字，改了之后调用 FontTextureChanged 重建
    /// </summary>
    public class LinkImageText : Text
    {
        /// <summary> 是否置灰 </summary>
        public bool IsGrey { get; set; }
    }
}
