// Stand-in for the Unity engine (not the engine itself): Transform, the local pose of a GameObject in its parent's frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Vector3 m_f3LocalPosition = Vector3.zero;
        private Quaternion m_qLocalRotation = Quaternion.identity;
        private Vector3 m_f3LocalScale = Vector3.one;
        private Transform m_rParent;
        internal readonly List<Transform> m_oChildren = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition
        {
            get { return m_f3LocalPosition; }
            set { m_f3LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_qLocalRotation; }
            set { m_qLocalRotation = Quaternion.Normalize(value); }
        }

        public Vector3 localScale
        {
            get { return m_f3LocalScale; }
            set { m_f3LocalScale = value; }
        }

        public Vector3 position
        {
            get { return (object)m_rParent == null ? m_f3LocalPosition : m_rParent.TransformPoint(m_f3LocalPosition); }
            set { m_f3LocalPosition = (object)m_rParent == null ? value : m_rParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_rParent == null ? m_qLocalRotation : m_rParent.rotation * m_qLocalRotation; }
            set { localRotation = (object)m_rParent == null ? value : Quaternion.Inverse(m_rParent.rotation) * value; }
        }

        // The world scale read along the object's own axes (exact only without skew, as in Unity).
        public Vector3 lossyScale { get { return ScaleAlong(rotation, localToWorldMatrix); } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 oLocal = Matrix4x4.TRS(m_f3LocalPosition, m_qLocalRotation, m_f3LocalScale);
                return (object)m_rParent == null ? oLocal : m_rParent.localToWorldMatrix * oLocal;
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        // Local point to world point, with scale, rotation and position of every level.
        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 f3Point = m_f3LocalPosition + m_qLocalRotation * Vector3.Scale(m_f3LocalScale, position);
            return (object)m_rParent == null ? f3Point : m_rParent.TransformPoint(f3Point);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 f3Point = (object)m_rParent == null ? position : m_rParent.InverseTransformPoint(position);
            return DivideByScale(Quaternion.Inverse(m_qLocalRotation) * (f3Point - m_f3LocalPosition), m_f3LocalScale);
        }

        // Directions only rotate; scale does not apply, as in Unity.
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

        // Setting the parent keeps the world pose, as SetParent(parent, true) does.
        public Transform parent
        {
            get { return m_rParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent != null && !parent.IsAlive) parent = null;
            if (ReferenceEquals(parent, m_rParent) || m_bDestroyed) return;
            if ((object)parent != null && parent.IsChildOf(this))
            {
                Debug.LogError("Cannot make " + name + " a child of itself or of one of its children.");
                return;
            }

            Vector3 f3WorldPosition = position;
            Quaternion qWorldRotation = rotation;
            Matrix4x4 oWorldMatrix = localToWorldMatrix;

            if ((object)m_rParent != null) m_rParent.m_oChildren.Remove(this);
            m_rParent = parent;
            if ((object)parent != null) parent.m_oChildren.Add(this);

            if (worldPositionStays)
            {
                localRotation = (object)parent == null ? qWorldRotation : Quaternion.Inverse(parent.rotation) * qWorldRotation;
                m_f3LocalPosition = (object)parent == null ? f3WorldPosition : parent.InverseTransformPoint(f3WorldPosition);
                Matrix4x4 oLocalMatrix = (object)parent == null ? oWorldMatrix : parent.localToWorldMatrix.inverse * oWorldMatrix;
                m_f3LocalScale = ScaleAlong(m_qLocalRotation, oLocalMatrix);
            }

            EngineState.RefreshActivation(gameObject);
        }

        internal void DetachFromParentSilently()
        {
            if ((object)m_rParent != null) m_rParent.m_oChildren.Remove(this);
            m_rParent = null;
        }

        public bool IsChildOf(Transform parent)
        {
            for (Transform rTransform = this; (object)rTransform != null; rTransform = rTransform.m_rParent)
                if (ReferenceEquals(rTransform, parent)) return true;
            return false;
        }

        private static Vector3 DivideByScale(Vector3 a_f3Value, Vector3 a_f3Scale)
        {
            return new Vector3(
                a_f3Scale.x == 0f ? 0f : a_f3Value.x / a_f3Scale.x,
                a_f3Scale.y == 0f ? 0f : a_f3Value.y / a_f3Scale.y,
                a_f3Scale.z == 0f ? 0f : a_f3Value.z / a_f3Scale.z);
        }

        // Diagonal of (rotation^-1 * matrix), i.e. the matrix's scale along the rotated axes.
        private static Vector3 ScaleAlong(Quaternion a_qRotation, Matrix4x4 a_oMatrix)
        {
            Matrix4x4 oUnrotated = Matrix4x4.Rotate(Quaternion.Inverse(a_qRotation)) * a_oMatrix;
            return new Vector3(oUnrotated.m00, oUnrotated.m11, oUnrotated.m22);
        }
    }
}
