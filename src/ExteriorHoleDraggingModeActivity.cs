/*
 * Shows a set of renderers only while the accessory's draggable object rests on a surface, and
 * hides them on the icon or while dragging. It subscribes to the draggable object's state changes
 * during accessory initialization, applies the current state at once and unsubscribes when
 * destroyed.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/Accessories/ExteriorHoleDraggingModeActivity")]
public class ExteriorHoleDraggingModeActivity : AccessoryComponent
{
    public AccessoryRenderer accessoryRenderer;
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
            // Run now so the renderers match the current state before any change event arrives.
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
        // Every state other than OnSurface turns the renderers off.
        if (a_eDraggableObjectState == EDraggableObjectState.OnSurface)
        {
            SetHolesAtivity(true);
        }
        else
        {
            SetHolesAtivity(false);
        }
    }

    private void SetHolesAtivity(bool a_bActive)
    {
        // Only the Renderer components are toggled; their GameObjects stay active.
        foreach (Renderer renderer in renderers)
        {
            renderer.enabled= a_bActive;
        }
    }

}
