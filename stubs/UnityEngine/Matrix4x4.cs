// Stand-in for the Unity engine (not the engine itself): Matrix4x4, a 4x4 transform matrix (mRowColumn fields).
using System;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

        public float this[int row, int column]
        {
            get
            {
                switch (row * 4 + column)
                {
                    case 0: return m00; case 1: return m01; case 2: return m02; case 3: return m03;
                    case 4: return m10; case 5: return m11; case 6: return m12; case 7: return m13;
                    case 8: return m20; case 9: return m21; case 10: return m22; case 11: return m23;
                    case 12: return m30; case 13: return m31; case 14: return m32; case 15: return m33;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
            set
            {
                switch (row * 4 + column)
                {
                    case 0: m00 = value; break; case 1: m01 = value; break; case 2: m02 = value; break; case 3: m03 = value; break;
                    case 4: m10 = value; break; case 5: m11 = value; break; case 6: m12 = value; break; case 7: m13 = value; break;
                    case 8: m20 = value; break; case 9: m21 = value; break; case 10: m22 = value; break; case 11: m23 = value; break;
                    case 12: m30 = value; break; case 13: m31 = value; break; case 14: m32 = value; break; case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
        }

        public static Matrix4x4 zero { get { return new Matrix4x4(); } }

        public static Matrix4x4 identity
        {
            get
            {
                Matrix4x4 oM = new Matrix4x4();
                oM.m00 = 1f; oM.m11 = 1f; oM.m22 = 1f; oM.m33 = 1f;
                return oM;
            }
        }

        public static Matrix4x4 Translate(Vector3 vector)
        {
            Matrix4x4 oM = identity;
            oM.m03 = vector.x; oM.m13 = vector.y; oM.m23 = vector.z;
            return oM;
        }

        public static Matrix4x4 Scale(Vector3 vector)
        {
            Matrix4x4 oM = new Matrix4x4();
            oM.m00 = vector.x; oM.m11 = vector.y; oM.m22 = vector.z; oM.m33 = 1f;
            return oM;
        }

        public static Matrix4x4 Rotate(Quaternion q)
        {
            float x = q.x, y = q.y, z = q.z, w = q.w;
            Matrix4x4 oM = new Matrix4x4();
            oM.m00 = 1f - 2f * (y * y + z * z); oM.m01 = 2f * (x * y - z * w);      oM.m02 = 2f * (x * z + y * w);
            oM.m10 = 2f * (x * y + z * w);      oM.m11 = 1f - 2f * (x * x + z * z); oM.m12 = 2f * (y * z - x * w);
            oM.m20 = 2f * (x * z - y * w);      oM.m21 = 2f * (y * z + x * w);      oM.m22 = 1f - 2f * (x * x + y * y);
            oM.m33 = 1f;
            return oM;
        }

        // Scale first, then rotation, then translation.
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 oM = Rotate(q);
            oM.m00 *= s.x; oM.m10 *= s.x; oM.m20 *= s.x;
            oM.m01 *= s.y; oM.m11 *= s.y; oM.m21 *= s.y;
            oM.m02 *= s.z; oM.m12 *= s.z; oM.m22 *= s.z;
            oM.m03 = pos.x; oM.m13 = pos.y; oM.m23 = pos.z;
            return oM;
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            Matrix4x4 oM = new Matrix4x4();
            for (int iRow = 0; iRow < 4; iRow++)
                for (int iColumn = 0; iColumn < 4; iColumn++)
                {
                    float fSum = 0f;
                    for (int k = 0; k < 4; k++) fSum += a[iRow, k] * b[k, iColumn];
                    oM[iRow, iColumn] = fSum;
                }
            return oM;
        }

        // Full projective transform of a point (divides by w).
        public Vector3 MultiplyPoint(Vector3 point)
        {
            float fX = m00 * point.x + m01 * point.y + m02 * point.z + m03;
            float fY = m10 * point.x + m11 * point.y + m12 * point.z + m13;
            float fZ = m20 * point.x + m21 * point.y + m22 * point.z + m23;
            float fW = m30 * point.x + m31 * point.y + m32 * point.z + m33;
            fW = 1f / fW;
            return new Vector3(fX * fW, fY * fW, fZ * fW);
        }

        public Vector3 MultiplyPoint3x4(Vector3 point)
        {
            return new Vector3(
                m00 * point.x + m01 * point.y + m02 * point.z + m03,
                m10 * point.x + m11 * point.y + m12 * point.z + m13,
                m20 * point.x + m21 * point.y + m22 * point.z + m23);
        }

        public Vector3 MultiplyVector(Vector3 vector)
        {
            return new Vector3(
                m00 * vector.x + m01 * vector.y + m02 * vector.z,
                m10 * vector.x + m11 * vector.y + m12 * vector.z,
                m20 * vector.x + m21 * vector.y + m22 * vector.z);
        }

        public Matrix4x4 transpose
        {
            get
            {
                Matrix4x4 oM = new Matrix4x4();
                for (int iRow = 0; iRow < 4; iRow++)
                    for (int iColumn = 0; iColumn < 4; iColumn++)
                        oM[iRow, iColumn] = this[iColumn, iRow];
                return oM;
            }
        }

        // General inverse by Gauss-Jordan elimination; a singular matrix gives zero, as in Unity.
        public Matrix4x4 inverse
        {
            get
            {
                double[,] aA = new double[4, 8];
                for (int iRow = 0; iRow < 4; iRow++)
                {
                    for (int iColumn = 0; iColumn < 4; iColumn++) aA[iRow, iColumn] = this[iRow, iColumn];
                    aA[iRow, iRow + 4] = 1.0;
                }
                for (int iColumn = 0; iColumn < 4; iColumn++)
                {
                    int iPivot = iColumn;
                    for (int iRow = iColumn + 1; iRow < 4; iRow++)
                        if (Math.Abs(aA[iRow, iColumn]) > Math.Abs(aA[iPivot, iColumn])) iPivot = iRow;
                    if (Math.Abs(aA[iPivot, iColumn]) < 1e-12) return zero;
                    if (iPivot != iColumn)
                        for (int k = 0; k < 8; k++) { double d = aA[iColumn, k]; aA[iColumn, k] = aA[iPivot, k]; aA[iPivot, k] = d; }
                    double dPivot = aA[iColumn, iColumn];
                    for (int k = 0; k < 8; k++) aA[iColumn, k] /= dPivot;
                    for (int iRow = 0; iRow < 4; iRow++)
                    {
                        if (iRow == iColumn) continue;
                        double dFactor = aA[iRow, iColumn];
                        if (dFactor == 0.0) continue;
                        for (int k = 0; k < 8; k++) aA[iRow, k] -= dFactor * aA[iColumn, k];
                    }
                }
                Matrix4x4 oM = new Matrix4x4();
                for (int iRow = 0; iRow < 4; iRow++)
                    for (int iColumn = 0; iColumn < 4; iColumn++)
                        oM[iRow, iColumn] = (float)aA[iRow, iColumn + 4];
                return oM;
            }
        }

        public static bool operator ==(Matrix4x4 a, Matrix4x4 b) { return a.Equals(b); }
        public static bool operator !=(Matrix4x4 a, Matrix4x4 b) { return !a.Equals(b); }

        public bool Equals(Matrix4x4 other)
        {
            for (int i = 0; i < 16; i++)
                if (!this[i / 4, i % 4].Equals(other[i / 4, i % 4])) return false;
            return true;
        }

        public override bool Equals(object other) { return other is Matrix4x4 && Equals((Matrix4x4)other); }

        public override int GetHashCode()
        {
            int iHash = 17;
            for (int i = 0; i < 16; i++) iHash = iHash * 31 + this[i / 4, i % 4].GetHashCode();
            return iHash;
        }

        public override string ToString()
        {
            StringBuilder oBuilder = new StringBuilder();
            for (int iRow = 0; iRow < 4; iRow++)
            {
                for (int iColumn = 0; iColumn < 4; iColumn++)
                {
                    if (iColumn > 0) oBuilder.Append('\t');
                    oBuilder.Append(this[iRow, iColumn].ToString("F5", CultureInfo.InvariantCulture));
                }
                oBuilder.Append('\n');
            }
            return oBuilder.ToString();
        }
    }
}
