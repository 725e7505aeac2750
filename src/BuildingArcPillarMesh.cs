using System;
using UnityEngine;

/// <summary>
/// Builds the meshes of the building's two arc pillars, one on each side wall: a base running from
/// the ground up to the corner under the eave, and a bar bracing the pillar to the roof near that
/// corner. Positions are in this object's local space, in the plane of an end wall: x across the
/// building from the left side wall (x = 0) to the right one (x = Width), y up from the ground, z
/// along the building. The right pillar is the left one turned half a turn around the up axis.
/// </summary>
public class BuildingArcPillarMesh : MonoBehaviour
{
    [Serializable]
    public class Dimensions
    {
        /// <summary>
        /// Scale of the bar profile across its depth, as the bar model is made. 1 keeps it.
        /// </summary>
        public float barClosure = 1f;

        /// <summary>
        /// Width of the bar, measured square to its length.
        /// </summary>
        public float barWidth = 0.1f;

        /// <summary>
        /// Depth of the bar along z: its Left and Right groups sit half of it to each side.
        /// </summary>
        public float barDepth = 0.1f;

        /// <summary>
        /// Distance from the corner, along the roof, of the bar's roof end.
        /// </summary>
        public float barTopDistanceFromCorner = 0.8f;

        /// <summary>
        /// Distance from the corner, down the pillar, of the bar's pillar end.
        /// </summary>
        public float barBottomDistanceFromCorner = 0.8f;

        /// <summary>
        /// Width of the base across the pillar, in the plane of the end wall.
        /// </summary>
        public float baseWidth = 0.2f;

        /// <summary>
        /// Depth of the base along z: its Left and Right groups sit half of it to each side.
        /// </summary>
        public float baseDepth = 0.2f;
    }

    public Dimensions dimensions = new Dimensions();

    private ArcPillarBaseMeshCreator m_rLeftBaseMeshCreator = new ArcPillarBaseMeshCreator();
    private ArcPillarBarMeshCreator m_rLeftBarMeshCreator = new ArcPillarBarMeshCreator();
    private ArcPillarBaseMeshCreator m_rRightBaseMeshCreator = new ArcPillarBaseMeshCreator();
    private ArcPillarBarMeshCreator m_rRightBarMeshCreator = new ArcPillarBarMeshCreator();

    public ArcPillarBaseMeshCreator GetBaseMeshCreator(EArcPillarSide a_ePillarSide)
    {
        if (a_ePillarSide == EArcPillarSide.Right)
        {
            return m_rRightBaseMeshCreator;
        }
        return m_rLeftBaseMeshCreator;
    }

    public ArcPillarBarMeshCreator GetBarMeshCreator(EArcPillarSide a_ePillarSide)
    {
        if (a_ePillarSide == EArcPillarSide.Right)
        {
            return m_rRightBarMeshCreator;
        }
        return m_rLeftBarMeshCreator;
    }

    /// <summary>
    /// Corner under the eave at the top of the side wall: (0, Height, 0) on the left and
    /// (Width, RightHeight, 0) on the right.
    /// </summary>
    private Vector3 GetPillarCorner(EArcPillarSide a_ePillarSide)
    {
        BuildingShapeAndDimensions rBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;
        if (a_ePillarSide == EArcPillarSide.Right)
        {
            return new Vector3(rBuildingShapeAndDimensions.Width, rBuildingShapeAndDimensions.RightHeight, 0f);
        }
        return new Vector3(0f, rBuildingShapeAndDimensions.Height, 0f);
    }

    /// <summary>
    /// Angle of the roof above the pillar's corner, in radians, going from the corner into the
    /// building: positive when the roof rises. A double pitch roof rises from both corners. A single
    /// pitch roof rises from the left eave to the higher right one, so it goes down from the right
    /// corner: a 10 degree single pitch gives 10 degrees on the left and -10 degrees on the right.
    /// </summary>
    private float GetRoofAngleRad(EArcPillarSide a_ePillarSide)
    {
        BuildingShapeAndDimensions rBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;
        float fRoofAngleRad = rBuildingShapeAndDimensions.RoofSlope * Mathf.Deg2Rad;
        if (rBuildingShapeAndDimensions.RoofType == ERoofType.SinglePitch && a_ePillarSide == EArcPillarSide.Right)
        {
            fRoofAngleRad = -fRoofAngleRad;
        }
        return fRoofAngleRad;
    }

    /// <summary>
    /// Rebuilds both pillars' base and bar for the building's current dimensions.
    /// </summary>
    public void UpdateMeshes()
    {
        UpdatePillar(EArcPillarSide.Left);
        UpdatePillar(EArcPillarSide.Right);
    }

    private void UpdatePillar(EArcPillarSide a_ePillarSide)
    {
        Vector3 f3PillarCorner = GetPillarCorner(a_ePillarSide);
        float fRoofAngleRad = GetRoofAngleRad(a_ePillarSide);

        // Extern and intern points sit half the base depth to each side along z, swapped for the
        // right pillar as the bar does it.
        float fHalfBaseDepth = dimensions.baseDepth * 0.5f;
        Vector3 f3ExternDirection;
        Vector3 f3InternDirection;
        if (a_ePillarSide == EArcPillarSide.Right)
        {
            f3ExternDirection = fHalfBaseDepth * Vector3.forward;
            f3InternDirection = fHalfBaseDepth * Vector3.back;
        }
        else
        {
            f3ExternDirection = fHalfBaseDepth * Vector3.back;
            f3InternDirection = fHalfBaseDepth * Vector3.forward;
        }

        // The base stands on the ground straight under the corner.
        Vector3 f3PillarBottom = new Vector3(f3PillarCorner.x, 0f, f3PillarCorner.z);

        // The base's top follows the roof: its slope decrease angle is how far, in degrees, the roof
        // goes down from the corner into the building, the roof angle negated. The intern groups
        // are turned by its negation, which raises their inner side as the roof rises.
        ArcPillarBaseMeshCreator rBaseMeshCreator = GetBaseMeshCreator(a_ePillarSide);
        rBaseMeshCreator.PillarSide = a_ePillarSide;
        rBaseMeshCreator.UpdateBase(dimensions, f3PillarBottom + f3ExternDirection, f3PillarBottom + f3InternDirection, f3PillarCorner + f3ExternDirection, f3PillarCorner + f3InternDirection, -fRoofAngleRad * Mathf.Rad2Deg);

        GetBarMeshCreator(a_ePillarSide).UpdateBar(dimensions, f3PillarCorner, fRoofAngleRad, a_ePillarSide);
    }
}
