// Stand-in for UnityEngine.UI.Image and RawImage: hold their sprite / texture and fill amount; draw nothing.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        /// <summary>Sizes the rect to the sprite's own size. Placeholder art has no size, so then nothing changes.</summary>
        public virtual void SetNativeSize()
        {
            if (m_Sprite == null || rectTransform == null) return;
            var size = m_Sprite.m_Rect.size;
            if (size.x <= 0 || size.y <= 0) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture { get => m_Texture; set => m_Texture = value; }
    }
}
