// Stand-in for the Unity engine (not the engine itself): the AddComponentMenu attribute (editor menu path; no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class AddComponentMenu : Attribute
    {
        private readonly string m_sMenuName;
        private readonly int m_iOrder;

        public AddComponentMenu(string menuName) : this(menuName, 0) { }

        public AddComponentMenu(string menuName, int order)
        {
            m_sMenuName = menuName;
            m_iOrder = order;
        }

        public string componentMenu { get { return m_sMenuName; } }
        public int componentOrder { get { return m_iOrder; } }
    }
}
