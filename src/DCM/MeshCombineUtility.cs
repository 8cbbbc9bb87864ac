/*
 * Merges placed meshes into as few combined meshes as the vertex cap allows, baking each placement
 * matrix into positions, normals and tangents. Meshes are consumed whole and in list order, each
 * chunk starting a new output mesh. Missing normals and tangents are computed on the source mesh
 * itself, while missing uv and colors are filled with defaults, so every attribute list keeps one
 * entry per vertex. Mirrored placements get their triangle winding reversed.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DCM
{
    /// <summary>
    /// One source mesh plus the matrix that takes it from its local space into the space of the
    /// combined result.
    /// </summary>
    public struct MeshInstance
    {
        [SerializeField]
        private Mesh _mesh;
        public Mesh mesh { get { return _mesh; } set { _mesh = value; } }

        [SerializeField]
        private int _subMeshIndex;
        public int subMeshIndex { get { return _subMeshIndex; } set { _subMeshIndex = value; } }

        [SerializeField]
        private Matrix4x4 _transform;
        public Matrix4x4 transform { get { return _transform; } set { _transform = value; } }
    }
    public static class MeshCombineUtility
    {
        public static IList<Mesh> Combine(IList<MeshInstance> combines)
        {
            // 65000 keeps every index of a combined mesh below 65535, the limit of the 16-bit
            // index format.
            return Combine(combines, 65000);
        }
        public static IList<Mesh> Combine(IList<MeshInstance> combines, int maximumVertices)
        {
            // A float total makes the division below fractional, so CeilToInt rounds up instead of
            // integer division truncating.
            float totalVertice = 0.0f;
            int totalTriangle = 0;
            for (int i = 0; i < combines.Count; i++)
            {
                if (combines[i].mesh == null) continue;
                totalVertice += combines[i].mesh.vertexCount;
                // This counts indices, three per triangle, and serves only as a capacity hint.
                totalTriangle += combines[i].mesh.triangles.Length;
            }
            int continueNo = 0;
            // The fewest output meshes, which sizes the lists. For example, 150000 vertices at a
            // cap of 65000 gives ceil(2.31) = 3. Empty or all-null input returns an empty array.
            int num = Mathf.CeilToInt(totalVertice / maximumVertices);
            if (num <= 0) return new Mesh[0];
            // Capacity hint for each chunk's lists; 150000 vertices over 3 chunks reserves 50000.
            int avgVertice = (int)(totalVertice / num);

            List<Mesh> res = new List<Mesh>();

            // Each pass emits one combined mesh and resumes at continueNo, so the loop ends once
            // every instance has been consumed.
            while (continueNo < combines.Count)
            {
                List<Vector3> vertives = new List<Vector3>(avgVertice);
                List<Vector3> normals = new List<Vector3>(avgVertice);
                List<Vector4> tangents = new List<Vector4>(avgVertice);
                List<Vector2> uv = new List<Vector2>(avgVertice);
                List<Vector2> uv1 = new List<Vector2>(avgVertice);
                List<Color> colors = new List<Color>(avgVertice);
                List<int> triangles = new List<int>(totalTriangle / num);
                // Meshes are never split. Each one is added whole while the chunk stays within
                // maximumVertices, or alone when it is larger. continueNo carries over between
                // chunks, so meshes are used once and in list order.
                for (int vertOffset = 0; continueNo < combines.Count && (vertOffset == 0 || combines[continueNo].mesh == null || vertOffset + combines[continueNo].mesh.vertexCount <= maximumVertices); continueNo++)
                {
                    if (combines[continueNo].mesh != null)
                    {
                        // This starts as the placement matrix and is replaced by its inverse
                        // transpose for normals.
                        Matrix4x4 v = combines[continueNo].transform;
                        Copy(combines[continueNo].mesh.vertices, vertives, combines[continueNo].transform);
                        // Normals use the inverse transpose so they stay perpendicular to
                        // surfaces under non-uniform scale; tangents lie in the surface and take
                        // the transform itself.
                        v = v.inverse.transpose;
                        // Mesh is a reference type, so even though MeshInstance is copied out of
                        // the list, recalculating here changes the caller's source mesh.
                        if (combines[continueNo].mesh.normals.Length != combines[continueNo].mesh.vertexCount)
                        {
                            combines[continueNo].mesh.RecalculateNormals();
                        }
                        CopyNormal(combines[continueNo].mesh.normals, normals, v);
                        if (combines[continueNo].mesh.tangents.Length != combines[continueNo].mesh.vertexCount)
                        {
                            CalculateTangents(combines[continueNo].mesh);
                        }
                        CopyTangents(combines[continueNo].mesh.tangents, tangents, combines[continueNo].transform);
                        // Zero uv for meshes without them keeps the uv list aligned with the
                        // vertex list; Unity rejects attribute arrays whose length differs from
                        // the vertex count.
                        if (combines[continueNo].mesh.uv.Length == combines[continueNo].mesh.vertexCount)
                        {
                            Copy(combines[continueNo].mesh.uv, uv);
                        }
                        else
                        {
                            Vector2 z2 = Vector2.zero;
                            for (int i = 0; i < combines[continueNo].mesh.vertexCount; i++)
                            {
                                uv.Add(z2);
                            }
                        }
                        if (combines[continueNo].mesh.uv2.Length == combines[continueNo].mesh.vertexCount)
                        {
                            Copy(combines[continueNo].mesh.uv1, uv1);
                        }
                        else
                        {
                            Vector2 z3 = Vector2.zero;
                            for (int i = 0; i < combines[continueNo].mesh.vertexCount; i++)
                            {
                                uv1.Add(z3);
                            }
                        }
                        if (combines[continueNo].mesh.colors.Length == combines[continueNo].mesh.vertexCount)
                        {
                            CopyColors(combines[continueNo].mesh.colors, colors);
                        }
                        else
                        {
                            // White is the neutral vertex color, so meshes without colors look
                            // untinted.
                            Color col = Color.white;
                            for (int i = 0; i < combines[continueNo].mesh.vertexCount; i++)
                            {
                                colors.Add(col);
                            }
                        }
                        // A negative determinant means the placement mirrors the mesh, which would
                        // turn faces inside out; reversing the winding keeps them front-facing.
                        // vertOffset shifts indices past the vertices already in this chunk, so
                        // after a 24-vertex mesh, index 0 becomes 24.
                        CopyTriangles(combines[continueNo].mesh.triangles, triangles, vertOffset, combines[continueNo].transform.GetDeterminant() < 0);
                        vertOffset += combines[continueNo].mesh.vertexCount;
                    }
                }
                // Vertices are assigned before triangles because Unity checks triangle indices
                // against the current vertex count when triangles are set.
                Mesh mesh = new Mesh();
                mesh.name = "Combined Mesh";
                mesh.vertices = vertives.ToArray();
                mesh.normals = normals.ToArray();
                mesh.colors = colors.ToArray();
                mesh.uv = uv.ToArray();
                mesh.uv1 = uv1.ToArray();
                mesh.tangents = tangents.ToArray();
                mesh.triangles = triangles.ToArray();
                res.Add(mesh);
            }
            return res.ToArray();
        }
        private static void Copy(Vector3[] src, ICollection<Vector3> dst, Matrix4x4 transform)
        {
            for (int i = 0; i < src.Length; i++)
            {
                // MultiplyPoint applies translation; the normal and tangent copies use
                // MultiplyVector, which ignores it, since directions must not move.
                dst.Add(transform.MultiplyPoint(src[i]));
            }
        }
        private static void CopyNormal(Vector3[] src, ICollection<Vector3> dst, Matrix4x4 transform)
        {
            for (int i = 0; i < src.Length; i++)
            {
                // Normalizing undoes the length change that scale introduces into transformed
                // normals.
                dst.Add(transform.MultiplyVector(src[i]).normalized);
            }
        }
        private static void Copy(Vector2[] src, ICollection<Vector2> dst)
        {
            for (int i = 0; i < src.Length; i++)
            {
                dst.Add(src[i]);
            }
        }
        private static void CopyColors(Color[] src, ICollection<Color> dst)
        {
            for (int i = 0; i < src.Length; i++)
            {
                dst.Add(src[i]);
            }
        }
        private static void CopyTangents(Vector4[] src, ICollection<Vector4> dst, Matrix4x4 transform)
        {
            for (int i = 0; i < src.Length; i++)
            {
                Vector4 cur = src[i];
                Vector3 temp = new Vector3(cur.x, cur.y, cur.z);
                temp = transform.MultiplyVector(temp).normalized;
                // w is kept as the handedness sign that shaders use to orient the bitangent.
                dst.Add(new Vector4(temp.x, temp.y, temp.z, cur.w));
            }
        }
        /// <summary>
        /// Appends a triangle list with its indices shifted by vertexOffset. For a mirrored mesh
        /// the second and third indices of each triangle are swapped, so with offset 10, (0,1,2)
        /// becomes (10,12,11). The list is read in threes, so its length must be a multiple of 3.
        /// </summary>
        private static void CopyTriangles(int[] src, ICollection<int> dst, int vertexOffset, bool isNegativeScale)
        {
            if (isNegativeScale)
            {
                for (int i = 0; i < src.Length; i = i + 3)
                {
                    dst.Add(src[i] + vertexOffset);
                    dst.Add(src[i + 2] + vertexOffset);
                    dst.Add(src[i + 1] + vertexOffset);
                }
            }
            else
            {
                for (int i = 0; i < src.Length; i++)
                {
                    dst.Add(src[i] + vertexOffset);
                }
            }
        }
        /// <summary>
        /// Builds a tangent for each triangle from its UV gradients, sums them per vertex, then
        /// makes each sum perpendicular to the normal. Needs normals with one entry per vertex; a
        /// mesh without uv has no gradients, so each tangent is just a direction perpendicular to
        /// its normal.
        /// </summary>
        private static void CalculateTangents(Mesh mesh)
        {
            int vertexCount = mesh.vertexCount;
            Vector3[] vertexArray = mesh.vertices;
            Vector3[] normalArray = mesh.normals;
            Vector2[] uvArray = mesh.uv;
            int[] triangleArray = mesh.triangles;
            // Without one uv per vertex the triangle pass is skipped and every accumulated tangent
            // stays zero.
            int triangleNum = uvArray.Length == vertexCount ? triangleArray.Length / 3 : 0;
            Vector4[] tangentArray = new Vector4[vertexCount];
            Vector3[] tan1 = new Vector3[vertexCount];
            Vector3[] tan2 = new Vector3[vertexCount];
            int vertexOffset = 0;
            for (int triangleIndex = 0; triangleIndex < triangleNum; triangleIndex++)
            {
                int v1Index = triangleArray[vertexOffset];
                int v2Index = triangleArray[vertexOffset + 1];
                int v3Index = triangleArray[vertexOffset + 2];
                Vector3 vertex1 = vertexArray[v1Index];
                Vector3 vertex2 = vertexArray[v2Index];
                Vector3 vertex3 = vertexArray[v3Index];
                Vector2 vertexUV1 = uvArray[v1Index];
                Vector2 vertexUV2 = uvArray[v2Index];
                Vector2 vertexUV3 = uvArray[v3Index];
                float x1 = vertex2.x - vertex1.x;
                float x2 = vertex3.x - vertex1.x;
                float y1 = vertex2.y - vertex1.y;
                float y2 = vertex3.y - vertex1.y;
                float z1 = vertex2.z - vertex1.z;
                float z2 = vertex3.z - vertex1.z;
                float s1 = vertexUV2.x - vertexUV1.x;
                float s2 = vertexUV3.x - vertexUV1.x;
                float t1 = vertexUV2.y - vertexUV1.y;
                float t2 = vertexUV3.y - vertexUV1.y;
                // r inverts the UV-space determinant, so sdir and tdir solve for the 3D directions
                // in which u and v increase across the triangle.
                float r = 1.0f / (s1 * t2 - s2 * t1);
                Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r, (t2 * z1 - t1 * z2) * r);
                Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * r, (s1 * y2 - s2 * y1) * r, (s1 * z2 - s2 * z1) * r);
                // Vertices shared by several triangles sum each triangle's direction; the sums are
                // normalized only afterwards.
                tan1[v1Index] = tan1[v1Index] + sdir;
                tan1[v2Index] = tan1[v2Index] + sdir;
                tan1[v3Index] = tan1[v3Index] + sdir;
                tan2[v1Index] = tan2[v1Index] + tdir;
                tan2[v2Index] = tan2[v2Index] + tdir;
                tan2[v3Index] = tan2[v3Index] + tdir;
                vertexOffset += 3;
            }
            for (int index = 0; index < vertexCount; index++)
            {
                Vector3 normal = normalArray[index];
                Vector3 tangent = tan1[index];
                // OrthoNormalize makes the normal unit length, then removes the tangent's
                // component along it and normalizes the rest.
                Vector3.OrthoNormalize(ref normal, ref tangent);
                tangentArray[index].x = tangent.x;
                tangentArray[index].y = tangent.y;
                tangentArray[index].z = tangent.z;
                // w becomes -1 when the bitangent implied by normal cross tangent points against
                // the accumulated v direction, as happens with mirrored UVs.
                tangentArray[index].w = ((Vector3.Dot(Vector3.Cross(normal, tangent), tan2[index]) < 0f) ? -1f : 1f);
            }
            mesh.tangents = tangentArray;
        }
    }
}
