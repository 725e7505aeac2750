// Stand-in for the Unity engine (not the engine itself): Shader, only a name.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private Shader() { }

        // Every name is found in the stand-in.
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
}
