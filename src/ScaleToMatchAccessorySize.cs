/*
 * Scales its own transform so that a model of initialSize matches the accessory's current width
 * and height. It uses the assigned AccessorySize, or else the size of the renderer's accessory,
 * and recomputes on each size change until it is destroyed. When iconBounds is set and the
 * accessory sits on its icon, the scale goes back to one.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/Accessories/ScaleToMatchAccessorySize")]
public class ScaleToMatchAccessorySize : AccessoryComponent
{
    public AccessorySize accessorySize;
    public AccessoryRenderer accessoryRenderer;
    public Vector2 initialSize = Vector2.one;
    public Vector2 sizeOffset = Vector2.zero;
    public bool iconBounds = false;

    protected override void OnInitializeAccessoryComponent()
    {
        if(accessorySize == null)
        {
            Accessory rAccessory = accessoryRenderer.Accessory;
            if(rAccessory != null)
            {
                accessorySize = rAccessory.size;
            }
        }
        // Still none when the renderer has no accessory: nothing to follow.
        if(accessorySize != null)
            accessorySize.onSizeChange += UpdateScale;
        // Also called when no size was found; UpdateScale then does nothing.
        UpdateScale();
    }

    private void OnDestroy()
    {
        if(accessorySize != null)
            accessorySize.onSizeChange -= UpdateScale;
    }

    private void UpdateScale()
    {
        if(accessorySize != null)
        {
            Vector3 newScale = Vector3.one;
            // The icon branch leaves newScale at (1, 1, 1).
            if (iconBounds && IsAccessoryInIconState())
            {
				
            }
            else
            {
                // An axis whose initial size is zero keeps a scale of 1 instead of dividing by
                // zero.
                if(initialSize.x != 0f)
                {
                    // Example: width 3, offset 0.5 and initial x 2 give a scale of 1.75; the
                    // height drives the local y axis.
                    newScale.x = (accessorySize.Width + sizeOffset.x) / initialSize.x;
                }

                if(initialSize.y != 0f)
                {
                    newScale.y = (accessorySize.Height + sizeOffset.y) / initialSize.y;
                }
            }

            transform.localScale = newScale;
        }
    }

    private bool IsAccessoryInIconState()
    {
        Accessory rAccessory = null;
        if (accessorySize == null)
        {
            rAccessory = accessoryRenderer.Accessory;
        }
        else
        {
            // Reached from UpdateScale only when a size is set, so the size's own accessory is the
            // one checked.
            rAccessory = accessorySize.accessory;
        }

        if (rAccessory == null)
        {
            return false;
        }
		
        return rAccessory.draggableObject.DraggableObjectState == EDraggableObjectState.OnIcon;
    }
}
