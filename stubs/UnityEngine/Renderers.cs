// Stand-in for Unity's renderers (Renderer, MeshRenderer, TrailRenderer, MeshFilter, ParticleSystem) and the Mesh members: nothing is drawn or simulated; they hold the values set on them.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        Material m_Instance;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Material sharedMaterial { get => m_Material; set { m_Material = value; m_Instance = null; } }

        /// <summary>This renderer's own copy of its material, made on first use as in Unity (a blank placeholder when it has none, as art never is missing).</summary>
        public Material material
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = m_Material != null ? Object.Instantiate(m_Material) : new Material();
                    m_Instance.name = (m_Material != null ? m_Material.name : "Default-Material") + " (Instance)";
                    m_Material = m_Instance;
                }
                return m_Instance;
            }
            set { m_Material = value; m_Instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class TrailRenderer : Renderer
    {
        [SerializeField] Color m_StartColor = Color.white;
        [SerializeField] float m_StartWidth = 1f, m_EndWidth = 1f;

        public Color startColor { get => m_StartColor; set => m_StartColor = value; }
        public float startWidth { get => m_StartWidth; set => m_StartWidth = value; }
        public float endWidth { get => m_EndWidth; set => m_EndWidth = value; }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        public Mesh mesh { get => m_Mesh; set => m_Mesh = value; }
    }

    public partial class Mesh
    {
        Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        int[] m_Triangles = new int[0];

        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set => m_Vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); }
        public Vector3[] normals { get => (Vector3[])m_Normals.Clone(); set => m_Normals = (Vector3[])(value ?? new Vector3[0]).Clone(); }
        public Vector2[] uv { get => (Vector2[])m_Uv.Clone(); set => m_Uv = (Vector2[])(value ?? new Vector2[0]).Clone(); }
        /// <summary>Indices into the vertices, three a triangle; Unity refuses indices out of range, so does this.</summary>
        public int[] triangles
        {
            get => (int[])m_Triangles.Clone();
            set
            {
                var t = value ?? new int[0];
                if (t.Length % 3 != 0) { Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3."); return; }
                foreach (var i in t)
                    if (i < 0 || i >= m_Vertices.Length) { Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices."); return; }
                m_Triangles = (int[])t.Clone();
            }
        }
    }

    /// <summary>A particle system that emits nothing: it is playing from Play until Stop, and its modules hold their values.</summary>
    public sealed class ParticleSystem : Component
    {
        bool m_Playing;
        MinMaxGradient m_StartColor = Color.white;
        float m_ShapeRadius = 1f;

        public bool isPlaying => m_Playing;
        public int particleCount => 0;

        /// <summary>Plays this system and the ones under it, as Unity's Play() does.</summary>
        public void Play() { foreach (var ps in GetComponentsInChildren<ParticleSystem>()) ps.m_Playing = true; }
        public void Stop() { foreach (var ps in GetComponentsInChildren<ParticleSystem>()) ps.m_Playing = false; }

        public MainModule main => new MainModule(this);
        public ShapeModule shape => new ShapeModule(this);

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public MinMaxGradient startColor { get => m_System.m_StartColor; set => m_System.m_StartColor = value; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_System;
            internal ShapeModule(ParticleSystem system) { m_System = system; }
            public float radius { get => m_System.m_ShapeRadius; set => m_System.m_ShapeRadius = value; }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; }
            public Color color { get; set; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }
}
