// Stand-in for the Unity engine (not the engine itself): MeshRenderer, the renderer of a MeshFilter's mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
