// Stand-in for the members the game calls on Unity's art assets (Material properties, Texture sizes, Texture2D, RenderTexture.active and its temporaries, Graphics.Blit, Sprite.Create, Font character metrics): plain values, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Material
    {
        /// <summary>One named shader property; a list of them is what a copy of the material takes along.</summary>
        [Serializable]
        internal sealed class Property
        {
            public string name;
            public Color color = Color.white;
            public Vector4 vector;
            public Texture texture;
            public Vector2 textureOffset;
        }

        [SerializeField] List<Property> m_Properties = new List<Property>();

        Property Find(string name, bool create)
        {
            foreach (var p in m_Properties) if (p.name == name) return p;
            if (!create) return null;
            var added = new Property { name = name };
            m_Properties.Add(added);
            return added;
        }

        public Color color { get => Find("_Color", false)?.color ?? Color.white; set => SetColor("_Color", value); }
        public Texture mainTexture { get => Find("_MainTex", false)?.texture; set => Find("_MainTex", true).texture = value; }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

        public void SetColor(string name, Color value) => Find(name, true).color = value;
        public void SetVector(string name, Vector4 value) => Find(name, true).vector = value;
        public Vector2 GetTextureOffset(string name) => Find(name, false)?.textureOffset ?? Vector2.zero;
        public void SetTextureOffset(string name, Vector2 value) => Find(name, true).textureOffset = value;
    }

    public partial class Texture
    {
        [SerializeField] int m_Width, m_Height;

        public virtual int width { get => m_Width; set => m_Width = value; }
        public virtual int height { get => m_Height; set => m_Height = value; }
    }

    public enum TextureFormat { ARGB32 = 5 }

    public partial class Texture2D
    {
        /// <summary>The blank placeholder that Resources.Load makes.</summary>
        public Texture2D() { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Copies pixels from RenderTexture.active; nothing is rendered here, so there are none to copy.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>Uploads the pixels to the graphics card: there is none.</summary>
        public void Apply() { }
    }

    public partial class RenderTexture
    {
        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture { width = width, height = height };

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public static class Graphics
    {
        /// <summary>Draws a texture into a render target: nothing is drawn here.</summary>
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public partial class Sprite
    {
        [SerializeField] internal Rect m_Rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { m_Rect = rect };
    }

    public enum FontStyle { Normal = 0 }

    public struct CharacterInfo
    {
        public int advance { get; set; }
    }

    public partial class Font
    {
        readonly HashSet<(char, int, FontStyle)> m_InTexture = new HashSet<(char, int, FontStyle)>();

        /// <summary>The placeholder font's metrics: a full-width character (CJK and the like) is as wide as the size, any other half that.</summary>
        internal static int Advance(char c, int size) => c >= '\u2E80' ? size : (size + 1) / 2;

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
            foreach (var c in characters ?? "") m_InTexture.Add((c, size, style));
        }

        /// <summary>Tells the character's metrics when it was requested into the font texture before, as Unity does.</summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = default;
            if (!m_InTexture.Contains((ch, size, FontStyle.Normal))) return false;
            info.advance = Advance(ch, size);
            return true;
        }
    }
}
