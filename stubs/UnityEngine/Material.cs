// Stand-in for the Unity engine (not the engine itself): Material, reduced to its main colour (the shader is not kept).
namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField] private Color m_oColor = Color.white;

        // Instantiate needs it; Unity has no public parameterless constructor.
        private Material() { }

        public Material(Shader shader) { }

        public Color color { get { return m_oColor; } set { m_oColor = value; } }
    }
}
