/*
 * While dragging on a surface, places the dragged transform under the surface's accessories
 * transform with identity local rotation and unit scale. It then moves the transform onto the
 * surface polygon's XY plane. Reparenting comes first, so the reset rotation and scale are
 * relative to the surface.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_SnapAndParentOnSurface")]
public class DraggingConstraint_SnapAndParentOnSurface : MonoBehaviour
{
    public SurfaceDraggingInfos surfaceDraggingInfos;

    //--------------------------------------------------------------------------------------------------

    private void LateUpdate()
    {
        if (surfaceDraggingInfos.IsDraggingOnSurface)
            UpdateConstraint();
    }

    //--------------------------------------------------------------------------------------------------

    private void UpdateConstraint()
    {
        BuildingSurface oSurface = surfaceDraggingInfos.Surface;
        Transform rCurrentAccessoryTransform = surfaceDraggingInfos.draggingMover.transformToDrag;
        rCurrentAccessoryTransform.parent = oSurface.Accessories.transform;
        rCurrentAccessoryTransform.localRotation = Quaternion.identity;
        rCurrentAccessoryTransform.localScale = Vector3.one;
        ConstrainPosition();
    }

    private void ConstrainPosition()
    {
        gkPolygon2DWithTransform rcSurfaceWithTransform = surfaceDraggingInfos.Surface.Polygon;
        Transform rSurfaceXYPlaneTransform = rcSurfaceWithTransform.polygonXYPlaneTransform;
        Transform rCurrentAccessoryTransform = surfaceDraggingInfos.draggingMover.transformToDrag;
        Vector3 oPosition = rSurfaceXYPlaneTransform.InverseTransformPoint(rCurrentAccessoryTransform.position);
        // A point already on the plane (z exactly 0) is left unchanged. Any other point is
        // projected into the polygon plane along the dragging camera, not straight down the plane
        // normal.
        if (oPosition.z != 0.0f)
        {
            oPosition = rcSurfaceWithTransform.ProjectLocalPositionIntoPolygonPlane(oPosition, surfaceDraggingInfos.draggingMover.DraggingMovementCamera);
            // z is forced to 0 after the projection so float residue cannot leave the point
            // slightly off the plane.
            oPosition.z = 0.0f;
        }
        rCurrentAccessoryTransform.position = rSurfaceXYPlaneTransform.TransformPoint(oPosition);
    }
}
