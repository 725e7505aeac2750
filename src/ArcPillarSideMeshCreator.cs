using System;
using UnityEngine;

/// <summary>
/// Pillar mesh creator for one side of the building. The right pillar is the left one turned half
/// a turn around the up axis, so its groups are turned the same way.
/// </summary>
[Serializable]
public class ArcPillarSideMeshCreator : PillarMeshCreator
{
    private EArcPillarSide m_ePillarSide = EArcPillarSide.Left;

    public EArcPillarSide PillarSide
    {
        set
        {
            m_ePillarSide = value;
        }
    }

    public ArcPillarSideMeshCreator()
    {
    }

    public void TransformPillarVertexGroup(BuildingArcPillarMesh.Dimensions a_rDimensions, EPillarVertexGroup a_ePillarVertexGroup, Vector3 a_f3Position)
    {
        TransformPillarVertexGroup(a_rDimensions, a_ePillarVertexGroup, a_f3Position, 0f);
    }

    /// <summary>
    /// Places the group at a_f3Position, turned by a_fAngle degrees around z, in the plane of the
    /// pillar and the roof. The group is stretched across the pillar (its x, from extern to intern,
    /// into the building on both sides) to the base width; a positive angle raises its intern side.
    /// </summary>
    public void TransformPillarVertexGroup(BuildingArcPillarMesh.Dimensions a_rDimensions, EPillarVertexGroup a_ePillarVertexGroup, Vector3 a_f3Position, float a_fAngle)
    {
        float fUpRotation = 0f;
        if (m_ePillarSide == EArcPillarSide.Right)
        {
            fUpRotation = 180f;
        }

        m_rGroupedVertexMesh.TransformVertexGroup(GetVertexGroupIndex(a_ePillarVertexGroup), a_f3Position, Quaternion.Euler(0f, fUpRotation, a_fAngle), new Vector3(a_rDimensions.baseWidth, 1f, 1f));
    }
}
