// Stand-in for the Unity engine (not the engine itself): TextMesh, a text shown in 3D with a colour.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        [SerializeField] private string m_sText = "";
        [SerializeField] private Color m_oColor = Color.white;

        public string text { get { return m_sText; } set { m_sText = value; } }

        public Color color { get { return m_oColor; } set { m_oColor = value; } }
    }
}
