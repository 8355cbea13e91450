// Stand-in for the Unity engine type Matrix4x4, written from how the game uses it.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

        public static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };

        // The affine matrix that maps X, Y, Z to the axes x, y, z and the origin to origin (for Transform).
        internal static Matrix4x4 FromFunctions(Vector3 origin, Vector3 x, Vector3 y, Vector3 z) => new Matrix4x4
        {
            m00 = x.x, m10 = x.y, m20 = x.z,
            m01 = y.x, m11 = y.y, m21 = y.z,
            m02 = z.x, m12 = z.y, m22 = z.z,
            m03 = origin.x, m13 = origin.y, m23 = origin.z, m33 = 1f
        };

        /// <summary>
        /// This indexer only reads in this stub, unlike Unity's Matrix4x4, whose row-and-column
        /// indexer can also set an element and which also offers a single-index form.
        /// </summary>
        public float this[int row, int col]
        {
            get
            {
                switch (row * 4 + col)
                {
                    case 0: return m00; case 1: return m01; case 2: return m02; case 3: return m03;
                    case 4: return m10; case 5: return m11; case 6: return m12; case 7: return m13;
                    case 8: return m20; case 9: return m21; case 10: return m22; case 11: return m23;
                    case 12: return m30; case 13: return m31; case 14: return m32; case 15: return m33;
                    default: throw new System.IndexOutOfRangeException();
                }
            }
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[i * 4 + j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j] + a[i, 3] * b[3, j];
            return new Matrix4x4
            {
                m00 = r[0], m01 = r[1], m02 = r[2], m03 = r[3], m10 = r[4], m11 = r[5], m12 = r[6], m13 = r[7],
                m20 = r[8], m21 = r[9], m22 = r[10], m23 = r[11], m30 = r[12], m31 = r[13], m32 = r[14], m33 = r[15]
            };
        }

        // Affine transform of a point (the bottom row is taken as 0 0 0 1).
        public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(
            m00 * p.x + m01 * p.y + m02 * p.z + m03,
            m10 * p.x + m11 * p.y + m12 * p.z + m13,
            m20 * p.x + m21 * p.y + m22 * p.z + m23);

        public Vector3 MultiplyVector(Vector3 v) => new Vector3(
            m00 * v.x + m01 * v.y + m02 * v.z,
            m10 * v.x + m11 * v.y + m12 * v.z,
            m20 * v.x + m21 * v.y + m22 * v.z);
    }
}
