/*
 * Places the slanted bar that joins a pillar to the roof in an arc pillar mesh. UpdateBar puts one
 * end of the bar on the roof line and the other down the pillar, both measured from the pillar
 * corner. It then works out how long the bar's cut is where it crosses each line and moves eight
 * vertex groups of the inherited grouped mesh: four to the roof end and four to the pillar end,
 * each pair split by half the bar depth in z. For the right-side pillar the roof direction, the
 * depth sides and the yaw are mirrored. The grouped mesh is applied once at the end.
 */
using System;
using UnityEngine;

[Serializable]
public class ArcPillarBarMeshCreator : PillarMeshCreator
{
    public ArcPillarBarMeshCreator()
    {
    }

    public void UpdateBar(BuildingArcPillarMesh.Dimensions a_rDimensions, Vector3 a_f3PillarCorner, float a_fRoofAngleRad, EArcPillarSide a_ePillarSide)
    {
        float fBarTopDistanceFromCorner = a_rDimensions.barTopDistanceFromCorner;
        float fBarBottomDistanceFromCorner = a_rDimensions.barBottomDistanceFromCorner;
        float fBarWidth = a_rDimensions.barWidth;
        float fBarDepth = a_rDimensions.barDepth;

        // Unit vector along the roof slope in the xy plane; for example 30 degrees gives (0.866,
        // 0.5, 0).
        Vector3 f3RoofDirection = new Vector3(Mathf.Cos(a_fRoofAngleRad), Mathf.Sin(a_fRoofAngleRad), 0f);
        Vector3 f3VerticalDirection = Vector3.down;
        if (a_ePillarSide == EArcPillarSide.Right)
        {
            // Reflecting against the x axis negates x, so (0.866, 0.5, 0) becomes (-0.866, 0.5,
            // 0).
            f3RoofDirection = Vector3.Reflect(f3RoofDirection, Vector3.right);
        }

        Vector3 f3TopPosition = fBarTopDistanceFromCorner * f3RoofDirection;
        Vector3 f3BottomPosition = fBarBottomDistanceFromCorner * f3VerticalDirection;
        // Runs from the bar's pillar end to its roof end.
        Vector3 f3Sqew = f3TopPosition - f3BottomPosition;

        // The angle at which the bar crosses the roof line; a bar of width w cuts that line over a
        // length of w / sin(angle), which sizes the roof end below.
        float fBottomSqewAngleRad = Vector3.Angle(f3TopPosition, f3Sqew) * Mathf.Deg2Rad;
        // The angle between the bar and the downward pillar line, which sizes the pillar end in
        // the same way.
        float fTopSqewAngleRad = Vector3.Angle(f3BottomPosition, f3Sqew) * Mathf.Deg2Rad;

        // Example: roof angle 0 with both distances 1 gives a bar along (1, 1, 0), so both angles
        // are 45 degrees and a bar width of 0.1 becomes a cut of about 0.141 on each line.
        float fBottomWidth = fBarWidth / Mathf.Sin(fBottomSqewAngleRad);
        float fTopWidth = fBarWidth / Mathf.Sin(fTopSqewAngleRad);

        float fHalfBarDepth = fBarDepth * 0.5f;
        Vector3 f3ExternDirection;
        Vector3 f3InternDirection;
        // Swapped for the right pillar: there extern lies toward +z, on the left toward -z.
        if (a_ePillarSide == EArcPillarSide.Right )
        {
            f3ExternDirection = fHalfBarDepth * Vector3.forward;
            f3InternDirection = fHalfBarDepth * Vector3.back;
        }
        else
        {
            f3ExternDirection = fHalfBarDepth * Vector3.back;
            f3InternDirection = fHalfBarDepth * Vector3.forward;
        }

        // Roof end: the center of the cut, half its length further along the roof line from the
        // bar's end point.
        Vector3 f3TopBottomPosition = a_f3PillarCorner + f3TopPosition + f3RoofDirection * fBottomWidth * 0.5f;
        Vector3 f3TopBottomPositionExtern = f3TopBottomPosition + f3ExternDirection;
        Vector3 f3TopBottomPositionIntern = f3TopBottomPosition + f3InternDirection;

        // Pillar end: likewise shifted half its cut further down.
        Vector3 f3BottomTopPosition = a_f3PillarCorner + f3BottomPosition + f3VerticalDirection * fTopWidth * 0.5f;
        Vector3 f3BottomTopPositionExtern = f3BottomTopPosition + f3ExternDirection;
        Vector3 f3BottomTopPositionIntern = f3BottomTopPosition + f3InternDirection;

        // The roof end is turned by the roof angle, negated and in degrees; the pillar end is
        // always turned 90 degrees.
        float fTopBottomRotation = -a_fRoofAngleRad * Mathf.Rad2Deg;
        float fBottomTopRotation = 90f;

        float fTopBottomScale = fBottomWidth;
        float fBottomTopScale = fTopWidth;

        // Bottom groups of the model go to the roof end and top groups to the pillar end; both
        // Left groups take the extern point and both Right groups the intern point, whatever their
        // own suffix says.
        TransformBarVertexGroup(a_rDimensions, EPillarVertexGroup.BottomLeftExtern, f3TopBottomPositionExtern, fTopBottomRotation, fTopBottomScale, a_ePillarSide);
        TransformBarVertexGroup(a_rDimensions, EPillarVertexGroup.BottomLeftIntern, f3TopBottomPositionExtern, fTopBottomRotation, fTopBottomScale, a_ePillarSide);
        TransformBarVertexGroup(a_rDimensions, EPillarVertexGroup.BottomRightExtern, f3TopBottomPositionIntern, fTopBottomRotation, fTopBottomScale, a_ePillarSide);
        TransformBarVertexGroup(a_rDimensions, EPillarVertexGroup.BottomRightIntern, f3TopBottomPositionIntern, fTopBottomRotation, fTopBottomScale, a_ePillarSide);

        TransformBarVertexGroup(a_rDimensions, EPillarVertexGroup.TopLeftExtern, f3BottomTopPositionExtern, fBottomTopRotation, fBottomTopScale, a_ePillarSide);
        TransformBarVertexGroup(a_rDimensions, EPillarVertexGroup.TopLeftIntern, f3BottomTopPositionExtern, fBottomTopRotation, fBottomTopScale, a_ePillarSide);
        TransformBarVertexGroup(a_rDimensions, EPillarVertexGroup.TopRightExtern, f3BottomTopPositionIntern, fBottomTopRotation, fBottomTopScale, a_ePillarSide);
        TransformBarVertexGroup(a_rDimensions, EPillarVertexGroup.TopRightIntern, f3BottomTopPositionIntern, fBottomTopRotation, fBottomTopScale, a_ePillarSide);

        // Applied once, after all eight groups are set.
        m_rGroupedVertexMesh.ApplyVertexGroupsTransformations();
    }

    public void TransformBarVertexGroup(BuildingArcPillarMesh.Dimensions a_rDimensions, EPillarVertexGroup a_ePillarVertexGroup, Vector3 a_f3Position, float a_fRotation, float a_fBarWidth, EArcPillarSide a_ePillarSide)
    {
        float fBarClosure = a_rDimensions.barClosure;
        float fUpRotation = 90f;

        if(a_ePillarSide == EArcPillarSide.Right)
        {
            fUpRotation *= -1f;
        }

        // The yaw is 90 degrees, or -90 on the right. The scale is the negated closure on x, 1 on
        // y and the cut length on z. The mesh and the group index lookup come from the base class.
        m_rGroupedVertexMesh.TransformVertexGroup(GetVertexGroupIndex(a_ePillarVertexGroup), a_f3Position, Quaternion.Euler(a_fRotation, fUpRotation, 0f), new Vector3(-fBarClosure, 1f, a_fBarWidth));
    }
}
