// Stand-in for the Unity engine (not the engine itself): Renderer, whether a game object is drawn, and with which material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_bEnabled = true;
        [SerializeField] private Material m_rSharedMaterial;
        private bool m_bOwnsMaterial;

        public bool enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_rSharedMaterial; }
            set { m_rSharedMaterial = value; m_bOwnsMaterial = false; }
        }

        // The first read makes this renderer's own copy of the shared material, as in Unity.
        public Material material
        {
            get
            {
                if (!m_bOwnsMaterial && m_rSharedMaterial != null)
                {
                    m_rSharedMaterial = Instantiate(m_rSharedMaterial);
                    m_bOwnsMaterial = true;
                }
                return m_rSharedMaterial;
            }
        }
    }
}
