// Stand-in for the Unity engine (not the engine itself): MeshFilter, the mesh a game object shows.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        [SerializeField] private Mesh m_rSharedMesh;
        private bool m_bOwnsMesh;

        public Mesh sharedMesh
        {
            set { m_rSharedMesh = value; m_bOwnsMesh = false; }
        }

        // The first read makes this filter's own copy of the shared mesh, as in Unity.
        public Mesh mesh
        {
            get
            {
                if (!m_bOwnsMesh || m_rSharedMesh == null)
                {
                    m_rSharedMesh = m_rSharedMesh == null ? new Mesh() : Instantiate(m_rSharedMesh);
                    m_bOwnsMesh = true;
                }
                return m_rSharedMesh;
            }
        }
    }
}
