/*
 * Base for components that derive information from the current drag. Subclasses implement
 * OnUpdateInfos. LateUpdate calls it unforced while dragging on a surface, and UpdateInfos calls
 * it forced whenever the accessory is on a surface, even when it is not being dragged.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingInfos/DraggingInfos")]
public abstract class DraggingInfos : MonoBehaviour
{
    public AccessoryDraggingController accessoryDraggingController;
    public SurfaceDraggingInfos surfaceDragger;

    //--------------------------------------------------------------------------------------------------

    public void UpdateInfos()
    {
        if(surfaceDragger.IsOnSurface)
        {
            OnUpdateInfos(true);
        }
    }

    private void LateUpdate()
    {
        if (surfaceDragger.IsDraggingOnSurface)
            OnUpdateInfos(false);
    }

    /// <summary>
    /// The flag is true for calls made through UpdateInfos and false for the per-frame call from
    /// LateUpdate.
    /// </summary>
    protected abstract void OnUpdateInfos(bool a_bForced);
}
