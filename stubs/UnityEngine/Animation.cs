// Stand-in for the Unity engine (not the engine itself): Animation, a component playing clips (no curves are evaluated).
namespace UnityEngine
{
    public class Animation : Behaviour
    {
    }
}
