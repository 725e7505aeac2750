/*
 * While dragging on a surface, moves the accessory to the girt attachment height whenever the girt
 * dragging infos ask for a snap. It then calls HasBeenSnapped to acknowledge the request.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_SnapOnGrit")]
public class DraggingConstraint_SnapOnGirt : MonoBehaviour
{
    public AccessoryDraggingController accessoryDraggingController;
    public SurfaceDraggingInfos surfaceDragger;
    public GirtDraggingInfos girtDraggingInfos;

    //--------------------------------------------------------------------------------------------------

    private void LateUpdate()
    {
        //Do not update when dragger is inactive (accessory is being placed)
        if (!surfaceDragger.IsDraggingOnSurface)
            return;

        ConstrainPosition();
    }

    private void ConstrainPosition()
    {
        if (girtDraggingInfos.MustBeSnapped)
        {
            Accessory rAccessory = accessoryDraggingController.Accessory;
            // Copying through a Vector2 drops z, so writing it back to localPosition also sets
            // local z to 0.
            Vector2 oPosition = rAccessory.transform.localPosition;
            oPosition.y = girtDraggingInfos.AttachementHeight;
            rAccessory.transform.localPosition = oPosition;
            girtDraggingInfos.HasBeenSnapped();
        }
    }
}
