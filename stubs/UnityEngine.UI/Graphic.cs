// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic: the base of the drawn UI elements; holds color, material and raycast target, draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;
        static Material s_DefaultGraphicMaterial;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        /// <summary>The material set on the graphic, or else the default UI material that all graphics share, as in Unity.</summary>
        public virtual Material material
        {
            get
            {
                if (m_Material != null) return m_Material;
                if (s_DefaultGraphicMaterial == null) s_DefaultGraphicMaterial = new Material { name = "Default UI Material" };
                return s_DefaultGraphicMaterial;
            }
            set => m_Material = value;
        }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
