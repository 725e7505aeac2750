// Stand-in for the Unity engine (not the engine itself): a pending Invoke (internal bookkeeping).
namespace UnityEngine
{
    internal sealed class DelayedCall
    {
        public MonoBehaviour m_rTarget;
        public string m_sMethodName;
        public double m_dDueTime;
    }
}
