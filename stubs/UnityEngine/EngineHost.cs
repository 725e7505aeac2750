// Stand-in for the Unity engine (not the engine itself): EngineHost, the host's only entry points (not in Unity).
using System;

namespace UnityEngine
{
    public static class EngineHost
    {
        // One frame: time advances, pending Starts, Update, due Invokes, LateUpdate, then end-of-frame Destroys.
        public static void RunFrame(float a_fDeltaTime)
        {
            if (EngineState.ms_bInFrame) throw new InvalidOperationException("RunFrame was called during a frame.");
            if (float.IsNaN(a_fDeltaTime) || a_fDeltaTime < 0f) throw new ArgumentOutOfRangeException("a_fDeltaTime", "The time step must be zero or more.");
            EngineState.ms_bInFrame = true;
            try
            {
                Time.Advance(a_fDeltaTime);
                EngineState.RunStarts();
                EngineState.RunUpdates("Update");
                EngineState.RunInvokes();
                EngineState.RunUpdates("LateUpdate");
                EngineState.ProcessDestroys();
            }
            finally
            {
                EngineState.ms_bInFrame = false;
            }
        }

        // Unloads the scene as loading another would: every live object destroyed at once (OnDisable,
        // OnDestroy), pending invokes and destroys dropped, time back to 0.
        public static void Clear()
        {
            if (EngineState.ms_bInFrame) throw new InvalidOperationException("Clear was called during a frame.");
            EngineState.Clear();
        }
    }
}
