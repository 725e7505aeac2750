/*
 * While dragging on a surface, asks the wall frames renderer in each LateUpdate to display the
 * current surface's frames through the configured filter.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingDisplay")]
public class DraggingDisplay : MonoBehaviour
{
    public SurfaceDraggingInfos surfaceDragger;
    public WallFrameDisplayFilter wallFramesDisplayFilter;

    //--------------------------------------------------------------------------------------------------

    private void LateUpdate()
    {
        //Do not update when dragger is inactive (accessory is being placed)
        if (!surfaceDragger.IsDraggingOnSurface)
            return;

        DisplayWallFrames();
    }

    //--------------------------------------------------------------------------------------------------

    private void DisplayWallFrames()
    {
        // This runs again on every frame of the drag, so any change in Surface is shown on the
        // next frame.
        WallFramesRenderer.Instance.Display(surfaceDragger.Surface, wallFramesDisplayFilter);
    }
}
