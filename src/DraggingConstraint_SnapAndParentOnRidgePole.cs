/*
 * While dragging on a surface, snaps the dragged transform onto the ridge pole's axis and tilts it
 * to follow the pole. The transform is placed under the pole temporarily, so its scale and
 * projected position are set in pole space. Its own parent is then restored, and only the local x
 * rotation is rewritten from the pole's forward direction.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_SnapAndParentOnRidgePole")]
public class DraggingConstraint_SnapAndParentOnRidgePole : MonoBehaviour
{
    public SurfaceDraggingInfos surfaceDraggingInfos;

    //--------------------------------------------------------------------------------------------------

    public void UpdateConstraint()
    {
        _UpdateConstraint();
    }

    //--------------------------------------------------------------------------------------------------

    private void LateUpdate()
    {
        if (surfaceDraggingInfos.IsDraggingOnSurface)
            UpdateConstraint();
    }

    //--------------------------------------------------------------------------------------------------

    private void _UpdateConstraint()
    {
        RidgePole rRidgePole = surfaceDraggingInfos.Surface.RidgePole;
        Transform rCurrentAccessoryTransform = surfaceDraggingInfos.draggingMover.transformToDrag;
        Transform transBackup = rCurrentAccessoryTransform.parent;
        // The Transform.parent setter keeps the world pose. After this line, a local scale of one
        // means matching the pole's world scale, and restoring the old parent keeps that world
        // scale.
        rCurrentAccessoryTransform.parent = rRidgePole.transform;
        rCurrentAccessoryTransform.localScale = Vector3.one;
        ConstrainPosition();
        rCurrentAccessoryTransform.parent = transBackup;
        Vector3 oLocalEuler = rCurrentAccessoryTransform.localRotation.eulerAngles;
        Vector3 transformedForward = rCurrentAccessoryTransform.parent.InverseTransformDirection(rRidgePole.transform.forward);
        // Vector3.Angle is unsigned, 0 to 180 degrees, so a pole tilted either way gives the same
        // positive x angle. The y and z angles are kept as they were.
        oLocalEuler.x = Vector3.Angle(Vector3.forward, transformedForward);
        rCurrentAccessoryTransform.localRotation = Quaternion.Euler(oLocalEuler);
    }

    private void ConstrainPosition()
    {
        Transform rRidgePoleTransform = surfaceDraggingInfos.Surface.RidgePole.transform;
        Transform rCurrentAccessoryTransform = surfaceDraggingInfos.draggingMover.transformToDrag;
        Vector3 oAxisPosition = rRidgePoleTransform.InverseTransformPoint(rCurrentAccessoryTransform.position);
        // Zeroing y and z in pole space moves the point onto the pole's local x axis, keeping only
        // its coordinate along the pole.
        oAxisPosition.y = 0.0f;
        oAxisPosition.z = 0.0f;
        rCurrentAccessoryTransform.position = rRidgePoleTransform.TransformPoint(oAxisPosition);
    }
}
