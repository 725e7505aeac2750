// Stand-in for the Unity engine (not the engine itself): Behaviour, a component that can be enabled or disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                MonoBehaviour rBehaviour = this as MonoBehaviour;
                if ((object)rBehaviour != null && IsAlive) EngineState.RefreshEnabled(rBehaviour);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_bEnabled && (object)gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
