// Stand-in for the Unity engine (not the engine itself): MonoBehaviour, the base of scripts, with Invoke on game time.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;
        internal bool m_bEnableSent;

        // Calls the named method (any access level, on this type or a base type) after time seconds of game time.
        public void Invoke(string methodName, float time)
        {
            EngineState.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName) { EngineState.CancelInvokes(this, methodName); }
    }
}
