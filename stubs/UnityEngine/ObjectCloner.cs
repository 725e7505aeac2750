// Stand-in for the Unity engine (not the engine itself): Instantiate's copy, following what Unity's serializer keeps (internal).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        // Unity's serializer stops nesting [Serializable] classes at this depth.
        private const int mc_iMaxDepth = 10;

        internal static Object Clone(Object a_rOriginal, Transform a_rParent, bool a_bWorldPositionStays)
        {
            if ((object)a_rOriginal == null || !a_rOriginal.IsAlive)
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject rSourceRoot = a_rOriginal as GameObject;
            if ((object)rSourceRoot == null && a_rOriginal is Component) rSourceRoot = ((Component)a_rOriginal).gameObject;

            Dictionary<object, object> oRemap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if ((object)rSourceRoot == null)
            {
                // A plain object (a mesh, a material...): its serialized fields only.
                Object rCopy = (Object)CreateInstance(a_rOriginal.GetType());
                CopyFields(a_rOriginal, rCopy, a_rOriginal.GetType(), oRemap, 0);
                // Unity names the copy with the original's name followed by "(Clone)" with no
                // space before it, as in "Cube(Clone)". This stub inserts a space, so a name
                // compared or searched for as text differs from Unity's.
                rCopy.name = a_rOriginal.name + " (Clone)";
                return rCopy;
            }

            // The hierarchy, then the fields (once every copy exists, so that references can point at
            // the copies), then the placement; the life cycle waits until the copy is complete.
            EngineState.ms_iActivationHold++;
            GameObject rCopyRoot;
            try
            {
                List<KeyValuePair<Component, Component>> oComponentPairs = new List<KeyValuePair<Component, Component>>();
                rCopyRoot = CloneHierarchy(rSourceRoot, oRemap, oComponentPairs);
                // The root of a copied hierarchy gets the same spaced " (Clone)" suffix here,
                // where Unity writes "(Clone)" without the space. The child copies keep their
                // source names unchanged, as they do in Unity.
                rCopyRoot.name = rSourceRoot.name + " (Clone)";
                foreach (KeyValuePair<Component, Component> oPair in oComponentPairs)
                    CopyFields(oPair.Key, oPair.Value, oPair.Key.GetType(), oRemap, 0);

                Transform rSourceTransform = rSourceRoot.transform;
                Transform rCopyTransform = rCopyRoot.transform;
                if ((object)a_rParent != null && !a_bWorldPositionStays)
                {
                    rCopyTransform.SetParent(a_rParent, false);
                }
                else
                {
                    rCopyTransform.localPosition = rSourceTransform.position;
                    rCopyTransform.localRotation = rSourceTransform.rotation;
                    rCopyTransform.localScale = rSourceTransform.lossyScale;
                    if ((object)a_rParent != null) rCopyTransform.SetParent(a_rParent, true);
                }
            }
            finally
            {
                EngineState.ms_iActivationHold--;
            }

            // Awake (and OnEnable) for the copies that are active in the hierarchy.
            EngineState.RefreshActivation(rCopyRoot);
            return (Object)oRemap[a_rOriginal];
        }

        private static GameObject CloneHierarchy(GameObject a_rSource, Dictionary<object, object> a_oRemap, List<KeyValuePair<Component, Component>> a_oComponentPairs)
        {
            GameObject rCopy = new GameObject(a_rSource.name, false);
            rCopy.SetActiveSelfSilently(a_rSource.activeSelf);
            rCopy.layer = a_rSource.layer;
            a_oRemap[a_rSource] = rCopy;

            Transform rSourceTransform = a_rSource.transform;
            Transform rCopyTransform = rCopy.transform;
            a_oRemap[rSourceTransform] = rCopyTransform;
            rCopyTransform.localPosition = rSourceTransform.localPosition;
            rCopyTransform.localRotation = rSourceTransform.localRotation;
            rCopyTransform.localScale = rSourceTransform.localScale;

            foreach (Component rComponent in a_rSource.m_oComponents)
            {
                if (rComponent is Transform || rComponent.m_bDestroyed) continue;
                Component rComponentCopy = (Component)CreateInstance(rComponent.GetType());
                rCopy.AttachComponent(rComponentCopy);
                a_oRemap[rComponent] = rComponentCopy;
                a_oComponentPairs.Add(new KeyValuePair<Component, Component>(rComponent, rComponentCopy));
            }

            foreach (Transform rChild in rSourceTransform.m_oChildren)
            {
                if (rChild.gameObject.m_bDestroyed) continue;
                GameObject rChildCopy = CloneHierarchy(rChild.gameObject, a_oRemap, a_oComponentPairs);
                rChildCopy.transform.SetParent(rCopyTransform, false);
            }
            return rCopy;
        }

        // Runs the field initializers and the parameterless constructor when there is one.
        private static object CreateInstance(Type a_oType)
        {
            if (a_oType.IsValueType) return Activator.CreateInstance(a_oType);
            ConstructorInfo oConstructor = a_oType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (oConstructor != null) return oConstructor.Invoke(null);
            return RuntimeHelpers.GetUninitializedObject(a_oType);
        }

        // Copies the serialized fields of a_oType and its base types (private ones included).
        private static void CopyFields(object a_oSource, object a_oTarget, Type a_oType, Dictionary<object, object> a_oRemap, int a_iDepth)
        {
            const BindingFlags eFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type oType = a_oType; oType != null && oType != typeof(Object) && oType != typeof(object) && oType != typeof(ValueType); oType = oType.BaseType)
            {
                foreach (FieldInfo oField in oType.GetFields(eFlags))
                {
                    if (!IsSerializedField(oField)) continue;
                    bool bCopied;
                    object oValue = ConvertValue(oField.GetValue(a_oSource), oField.FieldType, a_oRemap, a_iDepth, out bCopied);
                    if (bCopied) oField.SetValue(a_oTarget, oValue);
                }
            }
        }

        private static bool IsSerializedField(FieldInfo a_oField)
        {
            if (a_oField.IsStatic || a_oField.IsInitOnly || a_oField.IsLiteral || a_oField.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!a_oField.IsPublic && !a_oField.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(a_oField.FieldType, true);
        }

        // What Unity's serializer stores: primitives, enums, strings, engine objects, engine structs,
        // [Serializable] classes and structs of the project, and one level of arrays or List<T> of those.
        private static bool IsSerializableType(Type a_oType, bool a_bAllowCollection)
        {
            if (typeof(Delegate).IsAssignableFrom(a_oType)) return false;
            if (a_oType.IsPrimitive || a_oType.IsEnum || a_oType == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(a_oType)) return true;
            if (a_oType.IsArray)
                return a_bAllowCollection && a_oType.GetArrayRank() == 1 && IsSerializableType(a_oType.GetElementType(), false);
            if (a_oType.IsGenericType && a_oType.GetGenericTypeDefinition() == typeof(List<>))
                return a_bAllowCollection && IsSerializableType(a_oType.GetGenericArguments()[0], false);
            if (a_oType.IsAbstract || a_oType.IsInterface || a_oType.IsPointer || a_oType.ContainsGenericParameters) return false;
            string sNamespace = a_oType.Namespace ?? "";
            if (sNamespace == "System" || sNamespace.StartsWith("System.")) return false;
            if (sNamespace == "UnityEngine" && a_oType.IsValueType) return true;
            return a_oType.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object ConvertValue(object a_oValue, Type a_oType, Dictionary<object, object> a_oRemap, int a_iDepth, out bool a_bCopied)
        {
            a_bCopied = true;
            if (a_oType.IsPrimitive || a_oType.IsEnum || a_oType == typeof(string)) return a_oValue;

            if (typeof(Object).IsAssignableFrom(a_oType))
            {
                // Objects inside the copied hierarchy become their copies; others are shared.
                if (a_oValue == null) return null;
                object oCopy;
                if (a_oRemap.TryGetValue(a_oValue, out oCopy)) return oCopy;
                return a_oValue;
            }

            if (a_oType.IsArray)
            {
                Type oElementType = a_oType.GetElementType();
                Array oSource = a_oValue as Array;
                Array oTarget = Array.CreateInstance(oElementType, oSource == null ? 0 : oSource.Length);
                for (int i = 0; i < oTarget.Length; i++)
                {
                    bool bCopied;
                    object oElement = ConvertValue(oSource.GetValue(i), oElementType, a_oRemap, a_iDepth, out bCopied);
                    if (bCopied) oTarget.SetValue(oElement, i);
                }
                return oTarget;
            }

            if (a_oType.IsGenericType && a_oType.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type oElementType = a_oType.GetGenericArguments()[0];
                IList oSource = a_oValue as IList;
                IList oTarget = (IList)Activator.CreateInstance(a_oType);
                if (oSource != null)
                {
                    foreach (object oItem in oSource)
                    {
                        bool bCopied;
                        object oElement = ConvertValue(oItem, oElementType, a_oRemap, a_iDepth, out bCopied);
                        oTarget.Add(bCopied ? oElement : (oElementType.IsValueType ? Activator.CreateInstance(oElementType) : null));
                    }
                }
                return oTarget;
            }

            if (a_oType.IsValueType && (a_oType.Namespace == "UnityEngine" || a_oValue == null))
                return a_oValue;

            // A [Serializable] class or struct of the project: a new instance of the declared type,
            // its serialized fields copied by the same rules (a null class becomes a fresh instance, as in Unity).
            if (a_iDepth >= mc_iMaxDepth)
            {
                a_bCopied = !a_oType.IsValueType;
                return null;
            }
            object oTargetValue = CreateInstance(a_oType);
            if (a_oValue != null) CopyFields(a_oValue, oTargetValue, a_oType, a_oRemap, a_iDepth + 1);
            return oTargetValue;
        }
    }
}
