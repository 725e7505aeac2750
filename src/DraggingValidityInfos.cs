/*
 * Tracks whether the accessory's current drag placement is valid. It raises
 * onDraggingValidityChange only when the value actually changes. While dragging on a surface,
 * validity is recomputed each LateUpdate from the accessory's placement check on the current
 * surface. Stopping the drag resets validity to true.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DragAndDrop/DraggingValidityInfos")]
public class DraggingValidityInfos : AccessoryComponent
{
    public AccessoryDraggingController accessoryDraggingController;
    public System.Action<bool> onDraggingValidityChange;
    public SurfaceDraggingInfos surfaceDragger;

    private bool m_bDraggingValid;

    //--------------------------------------------------------------------------------------------------

    public bool IsDraggingValid { get { return m_bDraggingValid; } }

    //--------------------------------------------------------------------------------------------------

    protected override void OnInitializeAccessoryComponent()
    {
        accessoryDraggingController.Accessory.draggableObject.draggingHandle.onStopDragging += OnStopDragging;
        // The field starts false, so a first-order duplicate fires a change to true here, while
        // any other accessory sets false without firing the event.
        if(accessoryDraggingController.Accessory.duplicatedAccessoryState.FirstOrderDuplicate)
        {
            SetValidity(true);
        }
        else
        {
            SetValidity(false);
        }
    }

    private void OnDestroy()
    {
        accessoryDraggingController.Accessory.draggableObject.draggingHandle.onStopDragging -= OnStopDragging;
    }

    private void LateUpdate()
    {
        if (surfaceDragger.IsDraggingOnSurface)
            UpdateValidity();
    }

    //--------------------------------------------------------------------------------------------------

    private void UpdateValidity()
    {
        BuildingSurface rSurface = surfaceDragger.Surface;
        bool bValid = accessoryDraggingController.Accessory.IsPlacementValid(rSurface);
        SetValidity(bValid);
    }

    /// <summary>
    /// Validity is set to true when dragging stops, whatever the last placement check returned.
    /// </summary>
    private void OnStopDragging(gkDraggingHandle a_rDraggingHandle)
    {
        SetValidity(true);
    }

    private void SetValidity(bool a_bValid)
    {
        // Equal values are ignored, so listeners are called only on real transitions.
        if(m_bDraggingValid != a_bValid)
        {
            m_bDraggingValid = a_bValid;
            if(onDraggingValidityChange != null)
            {
                onDraggingValidityChange(m_bDraggingValid);
            }
        }
    }
}
