// Stand-in for UnityEngine.Camera: renders nothing; it holds its settings and maps between world and screen points with a perspective or orthographic projection (plain maths over its transform, field of view or size, and viewport rect on the Screen).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] Rect m_NormalizedViewPortRect = new Rect(0, 0, 1, 1);
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] RenderTexture m_TargetTexture;
        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_OrthographicSize = 5f;

        /// <summary>The first enabled camera on an active object tagged MainCamera, as Unity.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    foreach (var c in go.GetComponents<Camera>())
                        if (c.enabled) return c;
                return null;
            }
        }

        public Rect rect { get => m_NormalizedViewPortRect; set => m_NormalizedViewPortRect = value; }
        public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
        public RenderTexture targetTexture { get => m_TargetTexture; set => m_TargetTexture = value; }

        Rect PixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        float TanHalfFov => (float)Math.Tan(m_FieldOfView * Mathf.Deg2Rad / 2f);

        /// <summary>Screen pixels (x, y) and the distance in front of the camera (z) for a point in the world.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var pr = PixelRect;
            float halfH = m_Orthographic ? m_OrthographicSize : p.z * TanHalfFov, halfW = halfH * (pr.width / pr.height);
            float nx = halfW == 0 ? 0 : p.x / halfW, ny = halfH == 0 ? 0 : p.y / halfH;
            return new Vector3(pr.x + (nx + 1f) / 2f * pr.width, pr.y + (ny + 1f) / 2f * pr.height, p.z);
        }

        /// <summary>The world point under screen pixels (x, y) at distance z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var pr = PixelRect;
            float nx = (position.x - pr.x) / pr.width * 2f - 1f, ny = (position.y - pr.y) / pr.height * 2f - 1f;
            float halfH = m_Orthographic ? m_OrthographicSize : position.z * TanHalfFov, halfW = halfH * (pr.width / pr.height);
            var local = new Vector3(nx * halfW, ny * halfH, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
