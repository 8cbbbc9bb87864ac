using UnityEngine;
namespace DCM
{
    public static class MatrixExtension
    {
        /// <summary>
        /// Length of each column of the upper 3x3, the scaled axes, whatever the rotation. With
        /// scale (2,3,4), the columns are (2,0,0), (0,3,0) and (0,0,4), giving (2,3,4).
        /// </summary>
        public static Vector3 GetScale(this Matrix4x4 mat)
        {
            return new Vector3(
                Vector3.Magnitude(new Vector3(mat.m00, mat.m10, mat.m20)), // X
                Vector3.Magnitude(new Vector3(mat.m01, mat.m11, mat.m21)), // Y
                Vector3.Magnitude(new Vector3(mat.m02, mat.m12, mat.m22))  // Z
            );
        }
        /// <summary>
        /// Determinant of the upper 3x3 only. A negative value means a mirror, e.g. scale (-1,1,1)
        /// gives -1.
        /// </summary>
        public static float GetDeterminant(this Matrix4x4 mat)
        {
            return mat.m00 * mat.m11 * mat.m22 + 
                   mat.m01 * mat.m12 * mat.m20 +
                   mat.m02 * mat.m10 * mat.m21 -
                   mat.m02 * mat.m11 * mat.m20 -
                   mat.m01 * mat.m10 * mat.m22 -
                   mat.m00 * mat.m12 * mat.m21;
        }
    }
}
