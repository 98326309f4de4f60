using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 位图字体文字：用美术字（位图字体）显示的文字，内容通过 bmpText 设置
    /// </summary>
    public class BmpFontText : Text
    {
        /// <summary> 显示的文字 </summary>
        public string bmpText
        {
            get { return text; }
            set { text = value; }
        }
    }
}
