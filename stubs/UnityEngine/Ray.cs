// Stand-in for the Unity engine (not the engine itself): Ray, an origin and a normalized direction.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_f3Origin;
        private Vector3 m_f3Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_f3Origin = origin;
            m_f3Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_f3Origin; }
            set { m_f3Origin = value; }
        }

        public Vector3 direction
        {
            get { return m_f3Direction; }
            set { m_f3Direction = value.normalized; }
        }
    }
}
