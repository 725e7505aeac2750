// Stand-in for the Unity engine (not the engine itself): TextAsset, a text file of the project.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        [SerializeField] private string m_sText = "";

        public TextAsset(string text) { m_sText = text ?? ""; }

        public string text { get { return m_sText; } }
    }
}
