// Stand-in for the Unity engine (not the engine itself): GameObject, a named, layered, activable holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_oComponents = new List<Component>();
        private readonly Transform m_rTransform;
        private bool m_bActiveSelf = true;
        private int m_iLayer = 0;
        // Whether the life cycle currently treats this object as active in the hierarchy (Awake/OnEnable sent).
        internal bool m_bActivated;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string a_sName, bool a_bActivated)
        {
            base.name = a_sName;
            m_bActivated = a_bActivated;
            m_rTransform = new Transform();
            AttachComponent(m_rTransform);
            EngineState.RegisterGameObject(this);
        }

        public Transform transform { get { return m_rTransform; } }

        public int layer
        {
            get { return m_iLayer; }
            set
            {
                if (value < 0 || value > 31) { Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]"); return; }
                m_iLayer = value;
            }
        }

        public bool activeSelf { get { return m_bActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_bActiveSelf) return false;
                Transform rParent = m_rTransform.parent;
                return (object)rParent == null || rParent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_bDestroyed || m_bActiveSelf == value) return;
            m_bActiveSelf = value;
            EngineState.RefreshActivation(this);
        }

        internal void SetActiveSelfSilently(bool a_bValue) { m_bActiveSelf = a_bValue; }

        internal void AttachComponent(Component a_rComponent)
        {
            a_rComponent.m_rGameObject = this;
            m_oComponents.Add(a_rComponent);
            MonoBehaviour rBehaviour = a_rComponent as MonoBehaviour;
            if ((object)rBehaviour != null) EngineState.RegisterBehaviour(rBehaviour);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Awake (and OnEnable) run at once when the object is active in the hierarchy.
        public Component AddComponent(Type componentType)
        {
            if (m_bDestroyed)
            {
                Debug.LogError("AddComponent called on a destroyed game object.");
                return null;
            }
            Component rComponent = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(rComponent);
            MonoBehaviour rBehaviour = rComponent as MonoBehaviour;
            if ((object)rBehaviour != null && m_bActivated) EngineState.ActivateBehaviour(rBehaviour);
            return rComponent;
        }

        /// <summary>
        /// Any type T is accepted here, and a type that no component has gives default. Unity
        /// instead throws an ArgumentException when T neither derives from Component nor is an
        /// interface.
        /// </summary>
        public T GetComponent<T>()
        {
            Component rComponent = GetComponent(typeof(T));
            return (object)rComponent == null ? default(T) : (T)(object)rComponent;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component rComponent in m_oComponents)
                if (type.IsInstanceOfType(rComponent)) return rComponent;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> oResult = new List<T>();
            CollectComponents(oResult);
            return oResult.ToArray();
        }

        // Depth first, this object first; inactive objects are skipped unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                T rFound = GetComponent<T>();
                if (rFound != null) return rFound;
            }
            foreach (Transform rChild in m_rTransform.m_oChildren)
            {
                T rFound = rChild.gameObject.GetComponentInChildren<T>(includeInactive);
                if (rFound != null) return rFound;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> oResult = new List<T>();
            CollectComponentsInChildren(oResult, includeInactive);
            return oResult.ToArray();
        }

        private void CollectComponents<T>(List<T> a_oResult)
        {
            foreach (Component rComponent in m_oComponents)
                if (rComponent is T) a_oResult.Add((T)(object)rComponent);
        }

        private void CollectComponentsInChildren<T>(List<T> a_oResult, bool a_bIncludeInactive)
        {
            if (a_bIncludeInactive || activeInHierarchy) CollectComponents(a_oResult);
            foreach (Transform rChild in m_rTransform.m_oChildren)
                rChild.gameObject.CollectComponentsInChildren(a_oResult, a_bIncludeInactive);
        }
    }
}
