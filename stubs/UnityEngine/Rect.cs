// Stand-in for the Unity engine (not the engine itself): Rect, a 2D rectangle from (x, y) with width and height.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Rect : IEquatable<Rect>
    {
        private float m_fX;
        private float m_fY;
        private float m_fWidth;
        private float m_fHeight;

        public Rect(float x, float y, float width, float height)
        {
            m_fX = x; m_fY = y; m_fWidth = width; m_fHeight = height;
        }

        public Rect(Vector2 position, Vector2 size)
        {
            m_fX = position.x; m_fY = position.y; m_fWidth = size.x; m_fHeight = size.y;
        }

        public Rect(Rect source)
        {
            m_fX = source.m_fX; m_fY = source.m_fY; m_fWidth = source.m_fWidth; m_fHeight = source.m_fHeight;
        }

        public static Rect zero { get { return new Rect(0f, 0f, 0f, 0f); } }

        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
        {
            return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        }

        public float x { get { return m_fX; } set { m_fX = value; } }
        public float y { get { return m_fY; } set { m_fY = value; } }
        public float width { get { return m_fWidth; } set { m_fWidth = value; } }
        public float height { get { return m_fHeight; } set { m_fHeight = value; } }

        public Vector2 position
        {
            get { return new Vector2(m_fX, m_fY); }
            set { m_fX = value.x; m_fY = value.y; }
        }

        public Vector2 size
        {
            get { return new Vector2(m_fWidth, m_fHeight); }
            set { m_fWidth = value.x; m_fHeight = value.y; }
        }

        public Vector2 center
        {
            get { return new Vector2(m_fX + m_fWidth * 0.5f, m_fY + m_fHeight * 0.5f); }
            set { m_fX = value.x - m_fWidth * 0.5f; m_fY = value.y - m_fHeight * 0.5f; }
        }

        // Setting a min keeps the max where it was, and the reverse.
        public float xMin
        {
            get { return Math.Min(m_fX, m_fX + m_fWidth); }
            set { float fMax = xMax; m_fX = value; m_fWidth = fMax - m_fX; }
        }

        public float xMax
        {
            get { return Math.Max(m_fX, m_fX + m_fWidth); }
            set { m_fWidth = value - m_fX; }
        }

        public float yMin
        {
            get { return Math.Min(m_fY, m_fY + m_fHeight); }
            set { float fMax = yMax; m_fY = value; m_fHeight = fMax - m_fY; }
        }

        public float yMax
        {
            get { return Math.Max(m_fY, m_fY + m_fHeight); }
            set { m_fHeight = value - m_fY; }
        }

        public Vector2 min
        {
            get { return new Vector2(xMin, yMin); }
            set { xMin = value.x; yMin = value.y; }
        }

        public Vector2 max
        {
            get { return new Vector2(xMax, yMax); }
            set { xMax = value.x; yMax = value.y; }
        }

        // Min edges inclusive, max edges exclusive.
        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public bool Contains(Vector3 point) { return Contains(new Vector2(point.x, point.y)); }

        public bool Overlaps(Rect other)
        {
            return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
        }

        public bool Overlaps(Rect other, bool allowInverse)
        {
            // xMin/xMax already order the edges, so an inverted rect is handled either way.
            return Overlaps(other);
        }

        public static bool operator ==(Rect a, Rect b) { return a.Equals(b); }
        public static bool operator !=(Rect a, Rect b) { return !a.Equals(b); }

        public bool Equals(Rect other)
        {
            return m_fX.Equals(other.m_fX) && m_fY.Equals(other.m_fY) && m_fWidth.Equals(other.m_fWidth) && m_fHeight.Equals(other.m_fHeight);
        }

        public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
        public override int GetHashCode() { return m_fX.GetHashCode() ^ (m_fWidth.GetHashCode() << 2) ^ (m_fY.GetHashCode() >> 2) ^ (m_fHeight.GetHashCode() >> 1); }

        public override string ToString()
        {
            CultureInfo oCulture = CultureInfo.InvariantCulture;
            return "(x:" + m_fX.ToString("F2", oCulture) + ", y:" + m_fY.ToString("F2", oCulture) + ", width:" + m_fWidth.ToString("F2", oCulture) + ", height:" + m_fHeight.ToString("F2", oCulture) + ")";
        }
    }
}
