/*
 * Tints a button's graphics while its events are off and restores the exact earlier colors when
 * they come back on. The original colors are stored on the listener itself in
 * ColorsBeforeDisabled. A later enable restores them and clears the store. Color text is parsed
 * from hex by a private helper.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// UI 工具
    /// </summary>
    public static class UIUtils
    {
        /// <summary>
        /// 打开或关闭按钮的事件响应；关闭时把图形染成 disabledColor（"#RRGGBB" 或 "#RRGGBBAA"，透明度保持原样），打开时还原颜色。
        /// graphic 为空时处理按钮及其子节点上的所有图形
        /// </summary>
        public static void SetEventEnabled(EventTriggerListener listener, bool isEnabled, Graphic graphic = null, string disabledColor = null)
        {
            if (null == listener)
            {
                return;
            }

            listener.SetEventEnabled(isEnabled);

            if (isEnabled)
            {
                RestoreColors(listener);
                return;
            }

            Color color;
            // An empty or unparsable color leaves the graphics untouched, although events are
            // already off by this point.
            if (!TryParseColor(disabledColor, out color))
            {
                return;
            }

            Graphic[] graphics = null != graphic ? new[] { graphic } : listener.GetComponentsInChildren<Graphic>(true);
            if (null == listener.ColorsBeforeDisabled)
            {
                listener.ColorsBeforeDisabled = new Dictionary<Graphic, Color>();
            }

            foreach (var g in graphics)
            {
                if (null == g)
                {
                    continue;
                }

                // Only the first disable records a graphic's color, so disabling twice with
                // different colors still restores the original.
                if (!listener.ColorsBeforeDisabled.ContainsKey(g))
                {
                    listener.ColorsBeforeDisabled.Add(g, g.color);
                }

                // Alpha is kept, so a faded graphic stays faded.
                g.color = new Color(color.r, color.g, color.b, g.color.a);
            }
        }

        private static void RestoreColors(EventTriggerListener listener)
        {
            if (null == listener.ColorsBeforeDisabled)
            {
                return;
            }

            foreach (var pair in listener.ColorsBeforeDisabled)
            {
                if (null != pair.Key)
                {
                    pair.Key.color = pair.Value;
                }
            }

            // Cleared so the next disable records fresh colors.
            listener.ColorsBeforeDisabled = null;
        }

        /// <summary>
        /// 解析 "#RRGGBB" / "#RRGGBBAA"（# 可省略）
        /// </summary>
        private static bool TryParseColor(string text, out Color color)
        {
            color = Color.white;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            string hex = text.StartsWith("#") ? text.Substring(1) : text;
            uint value;
            // Only 6 or 8 hex digits are accepted, after an optional leading #.
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }

            if (hex.Length == 6)
            {
                // Six digits get an opaque alpha byte appended: 336699 becomes 0x336699FF.
                value = (value << 8) | 0xFF;
            }

            // Each byte is scaled to 0–1; for example, 0x33 is 51/255 = 0.2.
            color = new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
            return true;
        }
    }
}
