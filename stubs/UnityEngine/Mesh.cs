// Stand-in for the Unity engine (not the engine itself): Mesh, vertex data (arrays are copied in and out, as in Unity).
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        [SerializeField] private Vector3[] m_aVertices = new Vector3[0];
        [SerializeField] private Color[] m_aColors = new Color[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])m_aVertices.Clone(); }
            set { m_aVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public int vertexCount { get { return m_aVertices.Length; } }

        // One colour per vertex, or none.
        public Color[] colors
        {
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
    }
}
