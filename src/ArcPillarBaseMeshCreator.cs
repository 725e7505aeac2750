/*
 * Shapes the base of an arc pillar by moving eight vertex groups of the inherited grouped mesh
 * onto four given corner points and then applying them once. Both Left groups take the extern
 * points and both Right groups the intern points; the bottom groups use the bottom pair and the
 * top groups the top pair.
 */
using System;
using UnityEngine;

[Serializable]
public class ArcPillarBaseMeshCreator : ArcPillarSideMeshCreator
{
    public ArcPillarBaseMeshCreator()
    {
    }

    public void UpdateBase(BuildingArcPillarMesh.Dimensions a_rDimensions, Vector3 a_f3BottomExtern, Vector3 a_f3BottomIntern, Vector3 a_f3TopExtern, Vector3 a_f3TopIntern, float a_fPillarSlopeDecreaseAngle)
    {
        TransformPillarVertexGroup(a_rDimensions, EPillarVertexGroup.BottomLeftExtern, a_f3BottomExtern);
        TransformPillarVertexGroup(a_rDimensions, EPillarVertexGroup.BottomLeftIntern, a_f3BottomExtern);
        TransformPillarVertexGroup(a_rDimensions, EPillarVertexGroup.BottomRightExtern, a_f3BottomIntern);
        TransformPillarVertexGroup(a_rDimensions, EPillarVertexGroup.BottomRightIntern, a_f3BottomIntern);

        TransformPillarVertexGroup(a_rDimensions, EPillarVertexGroup.TopLeftExtern, a_f3TopExtern);
        // Only the two top Intern groups also receive the slope decrease angle, negated, through
        // the base class overload.
        TransformPillarVertexGroup(a_rDimensions, EPillarVertexGroup.TopLeftIntern, a_f3TopExtern, -a_fPillarSlopeDecreaseAngle);
        TransformPillarVertexGroup(a_rDimensions, EPillarVertexGroup.TopRightExtern, a_f3TopIntern);
        TransformPillarVertexGroup(a_rDimensions, EPillarVertexGroup.TopRightIntern, a_f3TopIntern, -a_fPillarSlopeDecreaseAngle);

        // Applied once, after every group has been placed.
        m_rGroupedVertexMesh.ApplyVertexGroupsTransformations();
    }
}
