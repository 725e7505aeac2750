// Stand-in for the Unity engine (not the engine itself): the scene's bookkeeping and life cycle (internal).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class EngineState
    {
        private static readonly List<GameObject> ms_oGameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> ms_oBehaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, double>> ms_oPendingDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly List<DelayedCall> ms_oInvokes = new List<DelayedCall>();
        private static readonly Dictionary<(Type, string), MethodInfo> ms_oMethodCache = new Dictionary<(Type, string), MethodInfo>();
        internal static bool ms_bInFrame = false;
        // While above zero (during Instantiate's copy), activation changes wait for a later refresh.
        internal static int ms_iActivationHold = 0;
        // Float time steps do not add up exactly (3 x 0.1f < 0.3f), so due times get a small tolerance.
        private const double mc_dTimeTolerance = 1e-5;

        internal static void RegisterGameObject(GameObject a_rGameObject) { ms_oGameObjects.Add(a_rGameObject); }
        internal static void RegisterBehaviour(MonoBehaviour a_rBehaviour) { ms_oBehaviours.Add(a_rBehaviour); }

        // ---- Messages ----

        // The most derived parameterless instance method of that name, whatever its access level.
        internal static MethodInfo FindMethod(Type a_oType, string a_sName)
        {
            MethodInfo oMethod;
            if (ms_oMethodCache.TryGetValue((a_oType, a_sName), out oMethod)) return oMethod;
            const BindingFlags eFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type oType = a_oType; oType != null && oType != typeof(MonoBehaviour); oType = oType.BaseType)
            {
                oMethod = oType.GetMethod(a_sName, eFlags, null, Type.EmptyTypes, null);
                if (oMethod != null) break;
            }
            ms_oMethodCache[(a_oType, a_sName)] = oMethod;
            return oMethod;
        }

        // Exceptions thrown by a message are logged and the frame goes on, as in Unity.
        internal static void Send(MonoBehaviour a_rBehaviour, string a_sMessage)
        {
            MethodInfo oMethod = FindMethod(a_rBehaviour.GetType(), a_sMessage);
            if (oMethod == null) return;
            try
            {
                // A Start declared as returning IEnumerator runs none of its body in this stub,
                // since its enumerator is never stepped, unlike Unity, which runs such a Start as
                // a coroutine.
                oMethod.Invoke(a_rBehaviour, null);
            }
            catch (TargetInvocationException oException)
            {
                Debug.LogException(oException.InnerException ?? oException);
            }
        }

        // ---- Activation ----

        internal static void RefreshActivation(GameObject a_rGameObject)
        {
            if ((object)a_rGameObject == null || a_rGameObject.m_bDestroyed || ms_iActivationHold > 0) return;
            bool bActive = a_rGameObject.activeInHierarchy;
            if (bActive && !a_rGameObject.m_bActivated) Activate(a_rGameObject);
            else if (!bActive && a_rGameObject.m_bActivated) Deactivate(a_rGameObject);
        }

        private static void Activate(GameObject a_rGameObject)
        {
            a_rGameObject.m_bActivated = true;
            foreach (Component rComponent in a_rGameObject.m_oComponents.ToArray())
            {
                // A callback may have switched the object off again; that call handled it.
                if (!a_rGameObject.m_bActivated || a_rGameObject.m_bDestroyed) return;
                MonoBehaviour rBehaviour = rComponent as MonoBehaviour;
                if ((object)rBehaviour != null && !rBehaviour.m_bDestroyed) ActivateBehaviour(rBehaviour);
            }
            foreach (Transform rChild in a_rGameObject.transform.m_oChildren.ToArray())
            {
                if (!a_rGameObject.m_bActivated) return;
                GameObject rChildObject = rChild.gameObject;
                if (!rChildObject.m_bDestroyed && !rChildObject.m_bActivated && rChildObject.activeInHierarchy) Activate(rChildObject);
            }
        }

        private static void Deactivate(GameObject a_rGameObject)
        {
            a_rGameObject.m_bActivated = false;
            foreach (Component rComponent in a_rGameObject.m_oComponents.ToArray())
                Disable(rComponent as MonoBehaviour);
            foreach (Transform rChild in a_rGameObject.transform.m_oChildren.ToArray())
            {
                GameObject rChildObject = rChild.gameObject;
                if (rChildObject.m_bActivated && !rChildObject.activeInHierarchy) Deactivate(rChildObject);
            }
        }

        // Awake once, then OnEnable if enabled.
        internal static void ActivateBehaviour(MonoBehaviour a_rBehaviour)
        {
            if (!a_rBehaviour.m_bAwoken)
            {
                a_rBehaviour.m_bAwoken = true;
                Send(a_rBehaviour, "Awake");
            }
            RefreshEnabled(a_rBehaviour);
        }

        internal static void RefreshEnabled(MonoBehaviour a_rBehaviour)
        {
            if (a_rBehaviour.m_bDestroyed) return;
            bool bShouldBeEnabled = a_rBehaviour.enabled && a_rBehaviour.m_bAwoken && a_rBehaviour.gameObject.m_bActivated;
            if (bShouldBeEnabled && !a_rBehaviour.m_bEnableSent)
            {
                a_rBehaviour.m_bEnableSent = true;
                Send(a_rBehaviour, "OnEnable");
            }
            else if (!bShouldBeEnabled)
            {
                Disable(a_rBehaviour);
            }
        }

        private static void Disable(MonoBehaviour a_rBehaviour)
        {
            if ((object)a_rBehaviour == null || !a_rBehaviour.m_bEnableSent) return;
            a_rBehaviour.m_bEnableSent = false;
            Send(a_rBehaviour, "OnDisable");
        }

        private static bool IsRunning(MonoBehaviour a_rBehaviour)
        {
            return !a_rBehaviour.m_bDestroyed && a_rBehaviour.m_bAwoken && a_rBehaviour.enabled
                && a_rBehaviour.gameObject.m_bActivated && a_rBehaviour.gameObject.activeInHierarchy;
        }

        // ---- Frame phases ----

        // Start runs once for every running behaviour not started yet; ones created by a Start start in the same pass.
        internal static void RunStarts()
        {
            for (int iPass = 0; iPass < 100; iPass++)
            {
                bool bAnyStarted = false;
                foreach (MonoBehaviour rBehaviour in ms_oBehaviours.ToArray())
                {
                    if (rBehaviour.m_bStarted || !IsRunning(rBehaviour)) continue;
                    rBehaviour.m_bStarted = true;
                    bAnyStarted = true;
                    Send(rBehaviour, "Start");
                }
                if (!bAnyStarted) return;
            }
        }

        internal static void RunUpdates(string a_sMessage)
        {
            foreach (MonoBehaviour rBehaviour in ms_oBehaviours.ToArray())
                if (rBehaviour.m_bStarted && IsRunning(rBehaviour)) Send(rBehaviour, a_sMessage);
        }

        internal static void RunInvokes()
        {
            double dNow = Time.ms_dTime + mc_dTimeTolerance;
            // By due time, then in the order they were made (the list's order; OrderBy keeps it).
            foreach (DelayedCall oCall in ms_oInvokes.FindAll(oCall => oCall.m_dDueTime <= dNow).OrderBy(oCall => oCall.m_dDueTime))
            {
                // Skips calls cancelled meanwhile.
                if (!ms_oInvokes.Remove(oCall)) continue;
                if (!oCall.m_rTarget.IsAlive) continue;
                Send(oCall.m_rTarget, oCall.m_sMethodName);
            }
        }

        internal static void ProcessDestroys()
        {
            for (int iPass = 0; iPass < 1000; iPass++)
            {
                double dNow = Time.ms_dTime + mc_dTimeTolerance;
                List<Object> oDue = ms_oPendingDestroys.FindAll(oPending => oPending.Value <= dNow).ConvertAll(oPending => oPending.Key);
                ms_oPendingDestroys.RemoveAll(oPending => oPending.Value <= dNow);
                if (oDue.Count == 0) return;
                foreach (Object rObject in oDue) DestroyNow(rObject);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour a_rTarget, string a_sMethodName, float a_fTime)
        {
            if (FindMethod(a_rTarget.GetType(), a_sMethodName ?? "") == null)
            {
                Debug.LogError("Trying to Invoke method: " + a_rTarget.GetType().Name + "." + a_sMethodName + " couldn't be called.");
                return;
            }
            DelayedCall oCall = new DelayedCall();
            oCall.m_rTarget = a_rTarget;
            oCall.m_sMethodName = a_sMethodName;
            oCall.m_dDueTime = Time.ms_dTime + Math.Max(0f, a_fTime);
            ms_oInvokes.Add(oCall);
        }

        internal static void CancelInvokes(MonoBehaviour a_rTarget, string a_sMethodName)
        {
            ms_oInvokes.RemoveAll(oCall => ReferenceEquals(oCall.m_rTarget, a_rTarget) && (a_sMethodName == null || oCall.m_sMethodName == a_sMethodName));
        }

        // ---- Destruction ----

        internal static void ScheduleDestroy(Object a_rObject, float a_fDelay)
        {
            ms_oPendingDestroys.Add(new KeyValuePair<Object, double>(a_rObject, Time.ms_dTime + Math.Max(0f, a_fDelay)));
        }

        internal static void DestroyNow(Object a_rObject)
        {
            if (a_rObject.m_bDestroyed) return;
            GameObject rGameObject = a_rObject as GameObject;
            if ((object)rGameObject != null) { DestroyGameObject(rGameObject); return; }
            if (a_rObject is Transform)
            {
                Debug.LogError("Destroying the Transform component of '" + a_rObject.name + "' is not permitted. Destroy the GameObject instead.");
                return;
            }
            Component rComponent = a_rObject as Component;
            if ((object)rComponent != null) { DestroyComponent(rComponent); return; }
            a_rObject.m_bDestroyed = true;
        }

        private static void CollectHierarchy(GameObject a_rGameObject, List<GameObject> a_oResult)
        {
            a_oResult.Add(a_rGameObject);
            foreach (Transform rChild in a_rGameObject.transform.m_oChildren)
                if (!rChild.gameObject.m_bDestroyed) CollectHierarchy(rChild.gameObject, a_oResult);
        }

        // OnDisable for enabled behaviours, then OnDestroy for awoken ones, then the whole hierarchy is gone.
        private static void DestroyGameObject(GameObject a_rGameObject)
        {
            List<GameObject> oHierarchy = new List<GameObject>();
            CollectHierarchy(a_rGameObject, oHierarchy);
            foreach (GameObject rObject in oHierarchy)
            {
                foreach (Component rComponent in rObject.m_oComponents.ToArray())
                    Disable(rComponent as MonoBehaviour);
                rObject.m_bActivated = false;
            }
            foreach (GameObject rObject in oHierarchy)
            {
                foreach (Component rComponent in rObject.m_oComponents.ToArray())
                {
                    MonoBehaviour rBehaviour = rComponent as MonoBehaviour;
                    if ((object)rBehaviour != null && rBehaviour.m_bAwoken && !rBehaviour.m_bDestroyed)
                        Send(rBehaviour, "OnDestroy");
                }
            }
            a_rGameObject.transform.DetachFromParentSilently();
            foreach (GameObject rObject in oHierarchy)
            {
                foreach (Component rComponent in rObject.m_oComponents)
                    MarkComponentDestroyed(rComponent);
                rObject.m_bDestroyed = true;
                ms_oGameObjects.Remove(rObject);
            }
        }

        private static void DestroyComponent(Component a_rComponent)
        {
            MonoBehaviour rBehaviour = a_rComponent as MonoBehaviour;
            Disable(rBehaviour);
            if ((object)rBehaviour != null && rBehaviour.m_bAwoken) Send(rBehaviour, "OnDestroy");
            if ((object)a_rComponent.gameObject != null) a_rComponent.gameObject.m_oComponents.Remove(a_rComponent);
            MarkComponentDestroyed(a_rComponent);
        }

        private static void MarkComponentDestroyed(Component a_rComponent)
        {
            a_rComponent.m_bDestroyed = true;
            MonoBehaviour rBehaviour = a_rComponent as MonoBehaviour;
            if ((object)rBehaviour != null)
            {
                ms_oBehaviours.Remove(rBehaviour);
                CancelInvokes(rBehaviour, null);
            }
        }

        // Unloads the scene: every live object is destroyed at once, pending work is dropped, time restarts.
        internal static void Clear()
        {
            for (int iPass = 0; iPass < 10 && ms_oGameObjects.Count > 0; iPass++)
            {
                foreach (GameObject rObject in ms_oGameObjects.ToArray())
                    if (!rObject.m_bDestroyed && (object)rObject.transform.parent == null) DestroyGameObject(rObject);
                foreach (GameObject rObject in ms_oGameObjects.ToArray())
                    if (!rObject.m_bDestroyed) DestroyGameObject(rObject);
            }
            foreach (GameObject rObject in ms_oGameObjects) rObject.m_bDestroyed = true;
            ms_oGameObjects.Clear();
            foreach (MonoBehaviour rBehaviour in ms_oBehaviours) rBehaviour.m_bDestroyed = true;
            ms_oBehaviours.Clear();
            foreach (KeyValuePair<Object, double> oPending in ms_oPendingDestroys)
                if (!(oPending.Key is Component) && !(oPending.Key is GameObject)) oPending.Key.m_bDestroyed = true;
            ms_oPendingDestroys.Clear();
            ms_oInvokes.Clear();
            Time.Reset();
        }
    }
}
