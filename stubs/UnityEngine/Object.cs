// Stand-in for the Unity engine (not the engine itself): Object, the base of everything the engine owns.
namespace UnityEngine
{
    public class Object
    {
        private string m_sName = "";
        internal bool m_bDestroyed = false;

        public virtual string name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        // A destroyed object, or a component that no game object holds, counts as null.
        internal virtual bool IsAlive { get { return !m_bDestroyed; } }

        private static bool CompareObjects(Object a_rLeft, Object a_rRight)
        {
            bool bLeftNull = (object)a_rLeft == null;
            bool bRightNull = (object)a_rRight == null;
            if (bLeftNull && bRightNull) return true;
            if (bRightNull) return !a_rLeft.IsAlive;
            if (bLeftNull) return !a_rRight.IsAlive;
            return ReferenceEquals(a_rLeft, a_rRight);
        }

        public static bool operator ==(Object x, Object y) { return CompareObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareObjects(x, y); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return CompareObjects(this, other as Object);
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return IsAlive ? name + " (" + GetType().FullName + ")" : "null"; }

        // Takes effect at the end of the frame (or after t seconds of game time, at the end of that frame).
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.m_bDestroyed) return;
            EngineState.ScheduleDestroy(obj, t);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)ObjectCloner.Clone(original, null, false); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)ObjectCloner.Clone(original, parent, worldPositionStays);
        }
    }
}
