// Stand-in for the Unity engine (not the engine itself): the ExecuteInEditMode attribute (editor only; no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
