/*
 * Snaps an accessory's local x to the attachment abscissa computed by the surface studs dragging
 * infos. Width or placement-referential changes make those infos recompute. While dragging on a
 * surface, each LateUpdate applies a pending snap and then acknowledges it with HasBeenSnapped.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_SnapOnSurfaceStuds")]
public class DraggingConstraint_SnapOnSurfaceStuds : AccessoryComponent
{
    public AccessoryDraggingController accessoryDraggingController;
    public SurfaceDraggingInfos surfaceDragger;

    public SurfaceStudsDraggingInfos surfaceStudsDraggingInfos;

    //--------------------------------------------------------------------------------------------------

    protected override void OnInitializeAccessoryComponent()
    {
        accessoryDraggingController.Accessory.size.onWidthChange += OnWidthChange;
        accessoryDraggingController.Accessory.accessorySelectionParameters.placementReferential.onPlacementChange += OnPlacementChange;
    }

    private void OnDestroy()
    {
        accessoryDraggingController.Accessory.size.onWidthChange -= OnWidthChange;
        accessoryDraggingController.Accessory.accessorySelectionParameters.placementReferential.onPlacementChange -= OnPlacementChange;
    }

    private void LateUpdate()
    {
        //Do not update when dragger is inactive (accessory is being placed)
        if (!surfaceDragger.IsDraggingOnSurface)
            return;

        ConstrainPosition();
    }

    private void OnPlacementChange()
    {
        surfaceStudsDraggingInfos.UpdateInfos();
    }

    private void OnWidthChange()
    {
        surfaceStudsDraggingInfos.UpdateInfos();
    }

    private void ConstrainPosition()
    {
        if (surfaceStudsDraggingInfos.MustBeSnapped)
        {
            Accessory rAccessory = accessoryDraggingController.Accessory;
            // The abscissa is applied in the accessory's parent space. Copying through a Vector2
            // also sets local z to 0 when the position is written back.
            Vector2 oPosition = rAccessory.transform.localPosition;
            oPosition.x = surfaceStudsDraggingInfos.AttachementAbscisse;
            rAccessory.transform.localPosition = oPosition;

            surfaceStudsDraggingInfos.HasBeenSnapped();
        }
    }
}
