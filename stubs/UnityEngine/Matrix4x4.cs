// Stand-in for the Unity engine (not the engine itself): Matrix4x4, a 4x4 transform matrix (mRowColumn fields).
using System;

namespace UnityEngine
{
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

        // The fields row by row, for the loops below.
        private float[] ToArray() { return new[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 }; }

        private static Matrix4x4 FromArray(float[] a)
        {
            return new Matrix4x4
            {
                m00 = a[0], m01 = a[1], m02 = a[2], m03 = a[3], m10 = a[4], m11 = a[5], m12 = a[6], m13 = a[7],
                m20 = a[8], m21 = a[9], m22 = a[10], m23 = a[11], m30 = a[12], m31 = a[13], m32 = a[14], m33 = a[15]
            };
        }

        public static Matrix4x4 zero { get { return new Matrix4x4(); } }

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
            float[] aA = a.ToArray(), aB = b.ToArray(), aM = new float[16];
            for (int iRow = 0; iRow < 4; iRow++)
                for (int iColumn = 0; iColumn < 4; iColumn++)
                {
                    float fSum = 0f;
                    for (int k = 0; k < 4; k++) fSum += aA[iRow * 4 + k] * aB[k * 4 + iColumn];
                    aM[iRow * 4 + iColumn] = fSum;
                }
            return FromArray(aM);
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

        // General inverse by Gauss-Jordan elimination; a singular matrix gives zero, as in Unity.
        public Matrix4x4 inverse
        {
            get
            {
                float[] aThis = ToArray();
                double[,] aA = new double[4, 8];
                for (int iRow = 0; iRow < 4; iRow++)
                {
                    for (int iColumn = 0; iColumn < 4; iColumn++) aA[iRow, iColumn] = aThis[iRow * 4 + iColumn];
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
                float[] aM = new float[16];
                for (int i = 0; i < 16; i++) aM[i] = (float)aA[i / 4, i % 4 + 4];
                return FromArray(aM);
            }
        }
    }
}
