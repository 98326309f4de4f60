// Stand-in for UnityEngine.UI.ContentSizeFitter and CanvasScaler: hold their settings; lay nothing out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ContentSizeFitter : UIBehaviour
    {
        /// <summary>
        /// Unity's FitMode also has MinSize (1), which this stub lacks.
        /// </summary>
        public enum FitMode { Unconstrained = 0, PreferredSize = 2 }

        [SerializeField] FitMode m_HorizontalFit = FitMode.Unconstrained;

        public FitMode horizontalFit { get => m_HorizontalFit; set => m_HorizontalFit = value; }
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] float m_MatchWidthOrHeight;

        public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }
    }
}
