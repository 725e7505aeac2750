// Stand-in for the Unity engine (not the engine itself): Mesh, vertex data (arrays are copied in and out, as in Unity).
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        [SerializeField] private Vector3[] m_aVertices = new Vector3[0];
        [SerializeField] private Vector3[] m_aNormals = new Vector3[0];
        [SerializeField] private Vector2[] m_aUV = new Vector2[0];
        [SerializeField] private Color[] m_aColors = new Color[0];
        [SerializeField] private int[] m_aTriangles = new int[0];

        public Mesh() { }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_aVertices.Clone(); }
            set { m_aVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public int vertexCount { get { return m_aVertices.Length; } }

        public Vector3[] normals
        {
            get { return (Vector3[])m_aNormals.Clone(); }
            set { m_aNormals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_aUV.Clone(); }
            set { m_aUV = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        // One colour per vertex, or none.
        public Color[] colors
        {
            get { return (Color[])m_aColors.Clone(); }
            set
            {
                if (value != null && value.Length != 0 && value.Length != m_aVertices.Length)
                {
                    Debug.LogError("Mesh.colors is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                    return;
                }
                m_aColors = value == null ? new Color[0] : (Color[])value.Clone();
            }
        }

        public int[] triangles
        {
            get { return (int[])m_aTriangles.Clone(); }
            set
            {
                if (value != null)
                {
                    foreach (int iIndex in value)
                    {
                        if (iIndex < 0 || iIndex >= m_aVertices.Length)
                        {
                            Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                            return;
                        }
                    }
                }
                m_aTriangles = value == null ? new int[0] : (int[])value.Clone();
            }
        }

        public void Clear()
        {
            m_aVertices = new Vector3[0];
            m_aNormals = new Vector3[0];
            m_aUV = new Vector2[0];
            m_aColors = new Color[0];
            m_aTriangles = new int[0];
        }

        // Nothing to do in the stand-in: no bounds are kept.
        public void RecalculateBounds() { }
    }
}
