/*
 * While dragging on a surface, centres the accessory on one panel of the surface, never the first
 * or last panel. Position is taken from the controller's transform in the panels' space and
 * written to the accessory's transform. On RoofLeft, panels are counted from the far end.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_SurfacePanel")]
public class DraggingConstraint_SurfacePanel : MonoBehaviour
{
    public AccessoryDraggingController accessoryDraggingController;
    public SurfaceDraggingInfos surfaceDraggingConstraint;

    //--------------------------------------------------------------------------------------------------

    public void UpdateConstraint()
    {
        _UpdateConstraint();
    }

    //--------------------------------------------------------------------------------------------------

    private void LateUpdate()
    {
        if (surfaceDraggingConstraint.IsDraggingOnSurface)
            _UpdateConstraint();
    }

    //--------------------------------------------------------------------------------------------------

    private void _UpdateConstraint()
    {
        BuildingSurface rSurface = surfaceDraggingConstraint.Surface;
        ConstrainPosition(rSurface);
    }

    private void ConstrainPosition(BuildingSurface a_rSurface)
    {
        bool bIsRoofLeft = a_rSurface.surface == ESurface.RoofLeft;
        float fLength = a_rSurface.Polygon.ComputeLocalWidth();
        BuildingSurfacePanels rPanels = a_rSurface.Panels;
        float fPanelWidth = rPanels.PanelWidth;
        Transform rPanelsTransform = a_rSurface.Panels.transform;
        Vector3 oLocalPosition = rPanelsTransform.InverseTransformPoint(accessoryDraggingController.transform.position);
        float fLocalAbscisse = oLocalPosition.x;

        //Case of roof left
        if (bIsRoofLeft)
            fLocalAbscisse = fLength - fLocalAbscisse;

        int nPanelIndex = Mathf.FloorToInt(fLocalAbscisse / fPanelWidth);
        // The clamp excludes the first and last panels. For example, with panel width 2 and 6
        // panels, an x of 11 gives index 5, which is clamped to 4.
        nPanelIndex = Mathf.Clamp(nPanelIndex, 1, rPanels.PanelCount - 2);

        // The abscissa moves to the panel's centre. For example, index 1 with width 2 gives 3.
        fLocalAbscisse = (nPanelIndex + 0.5f) * fPanelWidth;

        if (bIsRoofLeft)
            oLocalPosition.x = fLength - fLocalAbscisse;
        else
            oLocalPosition.x = fLocalAbscisse;

        accessoryDraggingController.Accessory.transform.position = rPanelsTransform.TransformPoint(oLocalPosition);
    }
}
