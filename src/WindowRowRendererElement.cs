/*
 * A single window of a row: Initialize writes the given size into its AccessorySize and binds its
 * AccessoryRenderer to the row's accessory.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/Accessories/Renderer/WindowRowRendererElement")]
public class WindowRowRendererElement : MonoBehaviour
{
    public AccessorySize accessorySize;
    public AccessoryRenderer accessoryRenderer;

    public void Initialize(Vector2 a_f2ElementSize, Accessory a_rAccessory)
    {
        accessorySize.Size = a_f2ElementSize;
        accessoryRenderer.Accessory = a_rAccessory;
    }
}
