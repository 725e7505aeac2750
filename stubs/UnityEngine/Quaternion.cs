// Stand-in for the Unity engine (not the engine itself): Quaternion, a rotation.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public const float kEpsilon = 1e-6f;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + 2w(u x v) + 2u x (u x v), with u the vector part.
            Vector3 f3U = new Vector3(q.x, q.y, q.z);
            Vector3 f3T = 2f * Vector3.Cross(f3U, v);
            return v + q.w * f3T + Vector3.Cross(f3U, f3T);
        }

        public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        // Approximate, as in Unity: q and -q are different for ==.
        public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 1f - kEpsilon; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

        public static Quaternion Inverse(Quaternion q)
        {
            float fNorm = Dot(q, q);
            if (fNorm <= 0f) return identity;
            return new Quaternion(-q.x / fNorm, -q.y / fNorm, -q.z / fNorm, q.w / fNorm);
        }

        public static Quaternion Normalize(Quaternion q)
        {
            float fLength = (float)Math.Sqrt(Dot(q, q));
            if (fLength < Mathf.Epsilon) return identity;
            return new Quaternion(q.x / fLength, q.y / fLength, q.z / fLength, q.w / fLength);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 f3Axis = axis.normalized;
            if (f3Axis == Vector3.zero) return identity;
            double dHalf = angle * Mathf.Deg2Rad * 0.5;
            float fSin = (float)Math.Sin(dHalf);
            return new Quaternion(f3Axis.x * fSin, f3Axis.y * fSin, f3Axis.z * fSin, (float)Math.Cos(dHalf));
        }

        // Unity's order: around z first, then x, then y (in the parent's frame), i.e. qY * qX * qZ.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        public Vector3 eulerAngles
        {
            get
            {
                double x = this.x, y = this.y, z = this.z, w = this.w;
                double dNorm = Math.Sqrt(x * x + y * y + z * z + w * w);
                if (dNorm < 1e-12) return Vector3.zero;
                x /= dNorm; y /= dNorm; z /= dNorm; w /= dNorm;
                // With R = Ry * Rx * Rz: m12 = -sin(x), m02 = sin(y)cos(x), m22 = cos(y)cos(x),
                // m10 = cos(x)sin(z), m11 = cos(x)cos(z).
                double m12 = 2.0 * (y * z - x * w);
                double m02 = 2.0 * (x * z + y * w);
                double m22 = 1.0 - 2.0 * (x * x + y * y);
                double m10 = 2.0 * (x * y + z * w);
                double m11 = 1.0 - 2.0 * (x * x + z * z);
                double dCosX = Math.Sqrt(m10 * m10 + m11 * m11);
                double dX = Math.Atan2(-m12, dCosX);
                double dY, dZ;
                if (dCosX > 1e-6)
                {
                    dY = Math.Atan2(m02, m22);
                    dZ = Math.Atan2(m10, m11);
                }
                else
                {
                    // Gimbal lock: z is folded into y.
                    double m00 = 1.0 - 2.0 * (y * y + z * z);
                    double m20 = 2.0 * (x * z - y * w);
                    dZ = 0.0;
                    dY = Math.Atan2(-m20, m00);
                }
                const double dToDegrees = 180.0 / Math.PI;
                return new Vector3(WrapDegrees(dX * dToDegrees), WrapDegrees(dY * dToDegrees), WrapDegrees(dZ * dToDegrees));
            }
        }

        private static float WrapDegrees(double a_dAngle)
        {
            float fAngle = (float)(a_dAngle % 360.0);
            if (fAngle < 0f) fAngle += 360f;
            if (fAngle >= 360f) fAngle -= 360f;
            return fAngle;
        }

        public static float Angle(Quaternion a, Quaternion b)
        {
            // This stub normalizes both quaternions before taking the dot product, while Unity's
            // Angle uses the raw dot product of a and b. The two agree only for unit quaternions.
            // For example, with a = (0, 0, 0, 0.5) and b = identity, this stub gives 0 degrees (a
            // normalized dot of 1), while Unity takes the dot as 0.5 and returns acos(0.5) * 2 =
            // 120 degrees.
            float fDot = Math.Min(Math.Abs(Dot(Normalize(a), Normalize(b))), 1f);
            return fDot > 1f - kEpsilon ? 0f : (float)Math.Acos(fDot) * 2f * Mathf.Rad2Deg;
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float fDot = Dot(a, b);
            if (fDot < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                fDot = -fDot;
            }
            if (fDot > 0.9995f) return Lerp(a, b, t);
            double dTheta = Math.Acos(fDot);
            double dSin = Math.Sin(dTheta);
            float fA = (float)(Math.Sin((1.0 - t) * dTheta) / dSin);
            float fB = (float)(Math.Sin(t * dTheta) / dSin);
            return Normalize(new Quaternion(a.x * fA + b.x * fB, a.y * fA + b.y * fB, a.z * fA + b.z * fB, a.w * fA + b.w * fB));
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
        }
    }
}
