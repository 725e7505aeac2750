// Stand-in for the Unity engine (not the engine itself): the AddComponentMenu attribute (editor menu path; no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
