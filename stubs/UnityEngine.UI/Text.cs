// Stand-in for UnityEngine.UI.Text: holds its text and font size; its preferred size is measured with the placeholder font's metrics (Font.Advance); draws nothing.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        static readonly Regex s_RichTextTag = new Regex("<[^<>]*>");

        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }

        /// <summary>The width of the widest line, tags of rich text left out.</summary>
        public virtual float preferredWidth
        {
            get
            {
                float widest = 0;
                foreach (var line in Lines()) widest = Math.Max(widest, LineWidth(line));
                return widest;
            }
        }

        /// <summary>The height of the lines, each wrapped at the width of the rect.</summary>
        public virtual float preferredHeight
        {
            get
            {
                float width = rectTransform != null ? rectTransform.rect.width : 0;
                int lines = 0;
                foreach (var line in Lines())
                {
                    float w = LineWidth(line);
                    lines += width > 0 && w > width ? (int)Math.Ceiling(w / width) : 1;
                }
                return lines * m_FontSize;
            }
        }

        /// <summary>Rebuilds the drawn text after the font texture changed: nothing is drawn here.</summary>
        public void FontTextureChanged()
        {
        }

        string[] Lines() => s_RichTextTag.Replace(m_Text, "").Split('\n');

        float LineWidth(string line)
        {
            float w = 0;
            foreach (var c in line) w += Font.Advance(c, m_FontSize);
            return w;
        }
    }
}
