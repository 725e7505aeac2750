// Stand-in for the Unity engine (not the engine itself): Material, reduced to its shader and main colour.
namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField] private Shader m_rShader;
        [SerializeField] private Color m_oColor = Color.white;

        // Instantiate needs it; Unity has no public parameterless constructor.
        private Material() { }

        public Material(Shader shader) { m_rShader = shader; }

        public Material(Material source)
        {
            m_rShader = source.m_rShader;
            m_oColor = source.m_oColor;
            name = source.name;
        }

        public Shader shader { get { return m_rShader; } set { m_rShader = value; } }

        public Color color { get { return m_oColor; } set { m_oColor = value; } }
    }
}
