/*
 * Extension that sets a fill bar's width to a value's share of a maximum, keeping the current
 * anchors.
 */
using UnityEngine;

namespace com.bribevex.UI.Helper
{
    /// <summary>
    /// 进度条工具：按进度把遮罩（填充条）的宽度设为满宽的相应比例
    /// </summary>
    public static class UIProgressHelper
    {
        /// <summary>
        /// 进度 value / maxValue（限制在 0~1）乘满宽 fullWidth 作为宽度
        /// </summary>
        public static void SetProgress(this RectTransform rectTransform, double value, double maxValue, float fullWidth)
        {
            if (null == rectTransform)
            {
                return;
            }

            // A zero or negative maximum gives an empty bar. Otherwise, for example, 30 of 120
            // with fullWidth 200 gives 50.
            float progress = maxValue > 0 ? Mathf.Clamp01((float)(value / maxValue)) : 0f;
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, fullWidth * progress);
        }
    }
}
