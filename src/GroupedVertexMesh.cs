using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deforms a mesh by moving groups of vertices. Each vertex of the model mesh belongs to one group,
/// and each group has an origin in the model. A group transformation places the origin at a new
/// position, turned and scaled around it: vertex' = position + rotation * (scale * (vertex - origin)).
/// The model vertices are kept, so every transformation starts again from the model, and the moved
/// vertices are written to the working mesh only by ApplyVertexGroupsTransformations.
/// </summary>
public class GroupedVertexMesh
{
    public delegate int ChooseVertexGroupIndexFunction(Vector3 a_f3Vertex);

    public delegate Vector3 GetVertexGroupOriginFunction(int a_iVertexGroupIndex);

    public delegate Mesh CreateWorkingMeshFromModelMesh(Mesh a_rModelMesh);

    private Mesh m_rWorkingMesh;

    private Vector3[] m_oModelVertices;

    // Group index of each model vertex.
    private int[] m_oVertexGroupIndices;

    private GetVertexGroupOriginFunction m_rGetVertexGroupOrigin;

    // One entry per group index, grown when a higher index is met.
    private List<Vector3> m_oVertexGroupOrigins = new List<Vector3>();
    private List<Vector3> m_oVertexGroupPositions = new List<Vector3>();
    private List<Quaternion> m_oVertexGroupRotations = new List<Quaternion>();
    private List<Vector3> m_oVertexGroupScales = new List<Vector3>();

    public GroupedVertexMesh(Mesh a_rModelMesh, ChooseVertexGroupIndexFunction a_rChooseVertexGroupIndex, GetVertexGroupOriginFunction a_rGetVertexGroupOrigin, CreateWorkingMeshFromModelMesh a_rCreateWorkingMeshFromModelMesh)
    {
        m_rGetVertexGroupOrigin = a_rGetVertexGroupOrigin;

        // Read before the working mesh is made, because the working mesh may be the model itself.
        m_oModelVertices = a_rModelMesh.vertices;
        m_rWorkingMesh = a_rCreateWorkingMeshFromModelMesh(a_rModelMesh);

        m_oVertexGroupIndices = new int[m_oModelVertices.Length];
        for (int iVertexIndex = 0; iVertexIndex < m_oModelVertices.Length; ++iVertexIndex)
        {
            int iVertexGroupIndex = a_rChooseVertexGroupIndex(m_oModelVertices[iVertexIndex]);
            m_oVertexGroupIndices[iVertexIndex] = iVertexGroupIndex;
            EnsureVertexGroup(iVertexGroupIndex);
        }
    }

    /// <summary>
    /// Moves the group origin to (a_fX, a_fY, a_fZ), unturned, with a uniform scale.
    /// </summary>
    public void TransformVertexGroup(int a_iVertexGroupIndex, float a_fX, float a_fY, float a_fZ, float a_fScale)
    {
        TransformVertexGroup(a_iVertexGroupIndex, new Vector3(a_fX, a_fY, a_fZ), Quaternion.identity, new Vector3(a_fScale, a_fScale, a_fScale));
    }

    /// <summary>
    /// Moves the group origin to a_f3Position. The group's vertices are scaled axis by axis around
    /// the origin first, then turned by a_qRotation.
    /// </summary>
    public void TransformVertexGroup(int a_iVertexGroupIndex, Vector3 a_f3Position, Quaternion a_qRotation, Vector3 a_f3Scale)
    {
        EnsureVertexGroup(a_iVertexGroupIndex);
        m_oVertexGroupPositions[a_iVertexGroupIndex] = a_f3Position;
        m_oVertexGroupRotations[a_iVertexGroupIndex] = a_qRotation;
        m_oVertexGroupScales[a_iVertexGroupIndex] = a_f3Scale;
    }

    public Vector3 GetVertexGroupPosition(int a_iVertexGroupIndex)
    {
        return m_oVertexGroupPositions[a_iVertexGroupIndex];
    }

    public Quaternion GetVertexGroupRotation(int a_iVertexGroupIndex)
    {
        return m_oVertexGroupRotations[a_iVertexGroupIndex];
    }

    /// <summary>
    /// Writes every vertex, moved by its group's transformation from its model position, to the
    /// working mesh.
    /// </summary>
    public void ApplyVertexGroupsTransformations()
    {
        int iVertexGroupCount = m_oVertexGroupOrigins.Count;
        Matrix4x4[] oVertexGroupMatrices = new Matrix4x4[iVertexGroupCount];
        for (int iVertexGroupIndex = 0; iVertexGroupIndex < iVertexGroupCount; ++iVertexGroupIndex)
        {
            oVertexGroupMatrices[iVertexGroupIndex] = Matrix4x4.TRS(m_oVertexGroupPositions[iVertexGroupIndex], m_oVertexGroupRotations[iVertexGroupIndex], m_oVertexGroupScales[iVertexGroupIndex]);
        }

        Vector3[] oVertices = new Vector3[m_oModelVertices.Length];
        for (int iVertexIndex = 0; iVertexIndex < m_oModelVertices.Length; ++iVertexIndex)
        {
            int iVertexGroupIndex = m_oVertexGroupIndices[iVertexIndex];
            Vector3 f3FromOrigin = m_oModelVertices[iVertexIndex] - m_oVertexGroupOrigins[iVertexGroupIndex];
            oVertices[iVertexIndex] = oVertexGroupMatrices[iVertexGroupIndex].MultiplyPoint(f3FromOrigin);
        }

        m_rWorkingMesh.vertices = oVertices;
    }

    /// <summary>
    /// Adds the groups up to a_iVertexGroupIndex, each left where the model has it: at its origin,
    /// unturned and unscaled.
    /// </summary>
    private void EnsureVertexGroup(int a_iVertexGroupIndex)
    {
        while (m_oVertexGroupOrigins.Count <= a_iVertexGroupIndex)
        {
            Vector3 f3Origin = m_rGetVertexGroupOrigin(m_oVertexGroupOrigins.Count);
            m_oVertexGroupOrigins.Add(f3Origin);
            m_oVertexGroupPositions.Add(f3Origin);
            m_oVertexGroupRotations.Add(Quaternion.identity);
            m_oVertexGroupScales.Add(Vector3.one);
        }
    }
}
