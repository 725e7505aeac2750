// Stand-in for the Unity engine (not the engine itself): Rect, a 2D rectangle from (x, y) with width and height.
using System;

namespace UnityEngine
{
    public struct Rect
    {
        private float m_fX;
        private float m_fY;
        private float m_fWidth;
        private float m_fHeight;

        public Rect(float x, float y, float width, float height)
        {
            m_fX = x; m_fY = y; m_fWidth = width; m_fHeight = height;
        }

        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
        {
            return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        }

        public float width { get { return m_fWidth; } }
        public float height { get { return m_fHeight; } }

        public float xMin { get { return Math.Min(m_fX, m_fX + m_fWidth); } }
        public float xMax { get { return Math.Max(m_fX, m_fX + m_fWidth); } }
        public float yMin { get { return Math.Min(m_fY, m_fY + m_fHeight); } }
        public float yMax { get { return Math.Max(m_fY, m_fY + m_fHeight); } }
    }
}
