/*
 * Rejects a drop when the accessory's vertical span crosses any girt anchor of the bay it is being
 * dragged over, comparing in the accessory's local y.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/CantDropOnGirt")]
public class CantDropOnGirt : DropValidator
{
	public	float		overlapTolerance 		= 0.01f;
	
	public override bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		Accessory rAccessory = Accessory;
		
		List<SnapAnchor> oGirtAnchors = WallFrames.Instance.GetGirtsAnchors(a_rSurface, rAccessory.draggingController.bayDraggingInfos.Bay);
		
		float fAccessoryHeight = rAccessory.size.Height;
		float fHalfHeight = fAccessoryHeight*0.5f;
		float fLocalPosition = rAccessory.transform.localPosition.y;
		float fMin = fLocalPosition - fHalfHeight;
		float fMax = fLocalPosition + fHalfHeight;
		
		foreach(SnapAnchor oGirtAnchor in oGirtAnchors)
		{
			// The overlap is shrunk by the tolerance at both ends, so a slight touch passes:
			// accessory 1.0 to 2.0 against a girt 1.995 to 2.1 gives 2.0 > 2.005, false, so no
			// conflict.
			if(fMin < oGirtAnchor.Max - overlapTolerance && fMax > oGirtAnchor.Min + overlapTolerance)
				return false;
		}
		
		return true;
	}
}
