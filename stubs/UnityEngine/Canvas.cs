// Stand-in for UnityEngine.Canvas and CanvasGroup: hold their values; render nothing.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        [SerializeField] string m_SortingLayerName = "Default";

        public string sortingLayerName { get => m_SortingLayerName; set => m_SortingLayerName = value; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_BlocksRaycasts = true;

        public float alpha { get => m_Alpha; set => m_Alpha = value; }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
    }
}
