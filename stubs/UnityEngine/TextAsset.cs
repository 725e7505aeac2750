// Stand-in for the Unity engine (not the engine itself): TextAsset, a text file of the project.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        [SerializeField] private string m_sText = "";

        public TextAsset() { }

        public TextAsset(string text) { m_sText = text ?? ""; }

        public string text { get { return m_sText; } }

        public byte[] bytes { get { return Encoding.UTF8.GetBytes(m_sText); } }

        public override string ToString() { return m_sText; }
    }
}
