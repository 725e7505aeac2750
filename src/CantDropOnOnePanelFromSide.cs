/*
 * Rejects a drop unless the accessory's centre leaves at least one panel between it and the sides
 * of the surface, reusing the check from the matching dragging constraint.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/CantDropOnOnePanelFromSide")]
public class CantDropOnOnePanelFromSide : DropValidator
{
	public override bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		Accessory rAccessory = Accessory;
		
		float fLocalPosition = rAccessory.transform.localPosition.x;
		
		// The accessory's half width and a fixed 0.001 tolerance are passed with its local x.
		return DraggingConstraint_KeepOnePanelFromSide.IsAtLeastOnePanelFromSide(fLocalPosition, a_rSurface, rAccessory.size.Width*0.5f, 0.001f);
	}
}
