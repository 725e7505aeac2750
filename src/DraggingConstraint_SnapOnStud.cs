/*
 * Snaps an accessory's x to a stud attachment abscissa in the space of the bay found by the bay
 * dragging infos. Width or placement-referential changes make the stud infos recompute. While
 * dragging on a surface, each LateUpdate applies a pending snap and then acknowledges it with
 * HasBeenSnapped.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_SnapOnStud")]
public class DraggingConstraint_SnapOnStud : AccessoryComponent
{
    public AccessoryDraggingController accessoryDraggingController;
    public SurfaceDraggingInfos surfaceDragger;

    public StudDraggingInfos studDraggingInfos;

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
        studDraggingInfos.UpdateInfos();
    }

    private void OnWidthChange()
    {
        studDraggingInfos.UpdateInfos();
    }

    private void ConstrainPosition()
    {
        if (studDraggingInfos.MustBeSnapped)
        {
            Accessory rAccessory = accessoryDraggingController.Accessory;

            // The position is converted into this bay's space because the attachment abscissa is
            // measured there. Bay must therefore already be set.
            BuildingSurfaceBay rBay = studDraggingInfos.bayDraggingInfos.Bay;
            // Going through a Vector2 drops z, so the point is also put at z 0 in bay space before
            // it is converted back to world space.
            Vector2 oPosition = rBay.transform.InverseTransformPoint(rAccessory.transform.position);
            oPosition.x = studDraggingInfos.AttachementAbscisse;
            rAccessory.transform.position = rBay.transform.TransformPoint(oPosition);

            studDraggingInfos.HasBeenSnapped();
        }
    }

}
