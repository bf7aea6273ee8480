// Stand-in for UnityEngine.Rect (Unity engine): an axis-aligned 2D rectangle (x, y is its minimum corner).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        float m_X, m_Y, m_Width, m_Height;

        public Rect(float x, float y, float width, float height) { m_X = x; m_Y = y; m_Width = width; m_Height = height; }

        public float x { get { return m_X; } set { m_X = value; } }
        public float y { get { return m_Y; } set { m_Y = value; } }
        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }

        public Vector2 size { get { return new Vector2(m_Width, m_Height); } set { m_Width = value.x; m_Height = value.y; } }

        // Setting a min moves that edge and keeps the opposite edge in place.
        public float xMin { get { return m_X; } set { float xmax = xMax; m_X = value; m_Width = xmax - m_X; } }
        public float yMin { get { return m_Y; } set { float ymax = yMax; m_Y = value; m_Height = ymax - m_Y; } }
        public float xMax { get { return m_X + m_Width; } set { m_Width = value - m_X; } }
        public float yMax { get { return m_Y + m_Height; } set { m_Height = value - m_Y; } }

        // Min edges included, max edges excluded; works for negative width/height too.
        public bool Contains(Vector2 point)
        {
            return InRange(point.x, m_X, m_X + m_Width) && InRange(point.y, m_Y, m_Y + m_Height);
        }

        static bool InRange(float v, float a, float b) { return a <= b ? v >= a && v < b : v <= a && v > b; }

        public static bool operator ==(Rect a, Rect b) { return a.m_X == b.m_X && a.m_Y == b.m_Y && a.m_Width == b.m_Width && a.m_Height == b.m_Height; }
        public static bool operator !=(Rect a, Rect b) { return !(a == b); }
        public override bool Equals(object other) { return other is Rect && this == (Rect)other; }
        public override int GetHashCode() { return m_X.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_Y.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1); }

        public override string ToString()
        {
            IFormatProvider c = CultureInfo.InvariantCulture;
            return "(x:" + m_X.ToString("F2", c) + ", y:" + m_Y.ToString("F2", c) + ", width:" + m_Width.ToString("F2", c) + ", height:" + m_Height.ToString("F2", c) + ")";
        }
    }
}
