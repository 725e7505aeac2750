// Stand-in for the Unity engine (not the engine itself): Component, the base of everything attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_rGameObject;

        public GameObject gameObject { get { return m_rGameObject; } }

        public Transform transform { get { return (object)m_rGameObject == null ? null : m_rGameObject.transform; } }

        // The name of a component is the name of its game object.
        public override string name
        {
            get { return (object)m_rGameObject == null ? base.name : m_rGameObject.name; }
            set
            {
                if ((object)m_rGameObject == null) base.name = value;
                else m_rGameObject.name = value;
            }
        }

        internal override bool IsAlive { get { return !m_bDestroyed && (object)m_rGameObject != null; } }

        public T GetComponent<T>() { return m_rGameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_rGameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_rGameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_rGameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_rGameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_rGameObject.GetComponentsInChildren<T>(includeInactive); }
    }
}
