using System;
using UnityEngine;

/// <summary>
/// Base of the arc pillar mesh creators: a grouped vertex mesh with one vertex group for each
/// EPillarVertexGroup, whose index is the enum value. The pillar art is missing, so the model mesh
/// is a blank placeholder with one vertex per group at that group's origin: once a group is
/// transformed, its vertex sits exactly at the group's position.
/// </summary>
[Serializable]
public class PillarMeshCreator
{
    // Group origins of the placeholder model, a unit part standing on the origin: Bottom at y 0
    // and Top at y 1, Left at z -0.5 and Right at z 0.5, Extern at x -0.5 and Intern at x 0.5.
    private static readonly Vector3[] ms_oVertexGroupOrigins = new Vector3[(int)EPillarVertexGroup.Count]
    {
        new Vector3(-0.5f, 0f, -0.5f),
        new Vector3(0.5f, 0f, -0.5f),
        new Vector3(-0.5f, 0f, 0.5f),
        new Vector3(0.5f, 0f, 0.5f),
        new Vector3(-0.5f, 1f, -0.5f),
        new Vector3(0.5f, 1f, -0.5f),
        new Vector3(-0.5f, 1f, 0.5f),
        new Vector3(0.5f, 1f, 0.5f)
    };

    protected GroupedVertexMesh m_rGroupedVertexMesh = null;

    public PillarMeshCreator()
    {
        m_rGroupedVertexMesh = new GroupedVertexMesh(CreatePlaceholderModelMesh(), new GroupedVertexMesh.ChooseVertexGroupIndexFunction(ChooseVertexGroupIndex), new GroupedVertexMesh.GetVertexGroupOriginFunction(GetVertexGroupOrigin), new GroupedVertexMesh.CreateWorkingMeshFromModelMesh(CreateWorkingMeshFromModelMesh));
    }

    public int GetVertexGroupIndex(EPillarVertexGroup a_ePillarVertexGroup)
    {
        return (int)a_ePillarVertexGroup;
    }

    public Vector3 GetVertexGroupPosition(EPillarVertexGroup a_ePillarVertexGroup)
    {
        return m_rGroupedVertexMesh.GetVertexGroupPosition(GetVertexGroupIndex(a_ePillarVertexGroup));
    }

    public Quaternion GetVertexGroupRotation(EPillarVertexGroup a_ePillarVertexGroup)
    {
        return m_rGroupedVertexMesh.GetVertexGroupRotation(GetVertexGroupIndex(a_ePillarVertexGroup));
    }

    private Mesh CreatePlaceholderModelMesh()
    {
        Mesh rModelMesh = new Mesh();
        rModelMesh.vertices = ms_oVertexGroupOrigins;
        return rModelMesh;
    }

    /// <summary>
    /// A vertex belongs to the group with the nearest origin.
    /// </summary>
    private int ChooseVertexGroupIndex(Vector3 a_f3Vertex)
    {
        int iNearestVertexGroupIndex = 0;
        float fNearestSqrDistance = float.MaxValue;
        for (int iVertexGroupIndex = 0; iVertexGroupIndex < ms_oVertexGroupOrigins.Length; ++iVertexGroupIndex)
        {
            float fSqrDistance = (a_f3Vertex - ms_oVertexGroupOrigins[iVertexGroupIndex]).sqrMagnitude;
            if (fSqrDistance < fNearestSqrDistance)
            {
                fNearestSqrDistance = fSqrDistance;
                iNearestVertexGroupIndex = iVertexGroupIndex;
            }
        }
        return iNearestVertexGroupIndex;
    }

    private Vector3 GetVertexGroupOrigin(int a_iVertexGroupIndex)
    {
        return ms_oVertexGroupOrigins[a_iVertexGroupIndex];
    }

    /// <summary>
    /// Works on a copy, so the model mesh stays untouched.
    /// </summary>
    private Mesh CreateWorkingMeshFromModelMesh(Mesh a_rModelMesh)
    {
        Mesh rWorkingMesh = new Mesh();
        rWorkingMesh.vertices = a_rModelMesh.vertices;
        return rWorkingMesh;
    }
}
