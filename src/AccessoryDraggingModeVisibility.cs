/*
 * Moves a set of renderers onto a layer chosen by the drag state of the accessory's draggable
 * object. During accessory initialization it takes the draggable object from the renderer's
 * accessory, subscribes to its state changes and applies the current state at once; on destruction
 * it unsubscribes. Each of the three states maps to its own configurable layer name, and every
 * listed renderer's GameObject is moved to that layer.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/Accessories/AccessoryDraggingModeVisibility")]
public class AccessoryDraggingModeVisibility : AccessoryComponent
{
    public AccessoryRenderer accessoryRenderer;
    public string onIconLayerName = "DragAndDrop";
    public string onSurfaceLayerName = "Exterior";
    public string draggingLayerName = "DragAndDrop";
    public Renderer[] renderers;

    private DraggableObject m_rDraggableObject = null;

    protected override void OnInitializeAccessoryComponent()
    {
        Accessory rAccessory = accessoryRenderer.Accessory;
        if (rAccessory != null)
        {
            m_rDraggableObject = rAccessory.draggableObject;
        }

        if (m_rDraggableObject != null)
        {
            m_rDraggableObject.onStateChange += OnStateChange;
            // Applied right away so the layers match the current state before any change event
            // arrives.
            OnStateChange(m_rDraggableObject.DraggableObjectState);
        }
    }

    private void OnDestroy()
    {
        if (m_rDraggableObject != null)
        {
            m_rDraggableObject.onStateChange -= OnStateChange;
        }
    }

    private void OnStateChange(EDraggableObjectState a_eDraggableObjectState)
    {
        // The layer index is looked up once per state change and then shared by all renderers.
        int iDesiredLayer = LayerMask.NameToLayer(GetLayerName(a_eDraggableObjectState));
        foreach (Renderer rRenderer in renderers)
        {
            rRenderer.gameObject.layer = iDesiredLayer;
        }
    }

    private string GetLayerName(EDraggableObjectState a_eDraggableObjectState)
    {
        // A state matching none of the three cases returns this initial value unchanged.
        string sLayerName = string.Empty;
        switch (a_eDraggableObjectState)
        {
            case EDraggableObjectState.OnIcon:
                sLayerName = onIconLayerName;
                break;
            case EDraggableObjectState.OnSurface:
                sLayerName = onSurfaceLayerName;
                break;
            case EDraggableObjectState.Dragging:
                sLayerName = draggingLayerName;
                break;
        }
        return sLayerName;
    }
}
