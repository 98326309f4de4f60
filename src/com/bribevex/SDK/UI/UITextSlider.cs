using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 带文字的进度条节点（进度图片和文字由所在界面各自注入设置）
    /// </summary>
    public class UITextSlider : MonoBehaviour
    {
    }
}
