/*
 * Rejects the drop whenever the bay the dragged accessory is currently over, as tracked by its
 * dragging controller, is braced.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/CantDropOnBracedBay")]
public class CantDropOnBracedBay : DropValidator
{
	public override bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		BuildingSurfaceBay rBay = Accessory.draggingController.bayDraggingInfos.Bay;
		
		return !rBay.Braced;
	}
}
