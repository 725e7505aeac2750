/*
 * Rejects a drop unless the accessory's centre sits inside one of the inter-girt areas of its
 * current bay and its widened horizontal span crosses no stud of that area other than its own.
 * Height picks the area, then width is tested against that area's stud anchors.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/CantDropOnStud")]
public class CantDropOnStud : DropValidator
{
	public	float					overlapTolerance 			= 0.01f;
	
	public override bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		Accessory rAccessory = Accessory;
		BuildingSurfaceBay rBay = rAccessory.draggingController.bayDraggingInfos.Bay;
		
		InterGirtsAreas oInterGirtsAreas = WallFrames.Instance.GetInterGirtsAreas(a_rSurface, rBay);
		// With no inter-girt areas the list is empty, no area is found and the drop is refused.
		List<InterGirtsArea> oInterGirtsAreaList = oInterGirtsAreas != null ? oInterGirtsAreas.InterGirtsAreaList : new List<InterGirtsArea>();
		
		float fLocalPositionY = rAccessory.transform.localPosition.y;
		
		InterGirtsArea rGoodInterGirtsArea = null;
		
		foreach(InterGirtsArea oInterGirtsArea in oInterGirtsAreaList)
		{
			// Only the accessory's centre y is tested, with the tolerance widening each area's
			// band; the first matching area wins.
			if(fLocalPositionY >= oInterGirtsArea.Bottom-overlapTolerance && fLocalPositionY <= oInterGirtsArea.Top+overlapTolerance)
			{
				rGoodInterGirtsArea = oInterGirtsArea;
				break;
			}
		}
		if(rGoodInterGirtsArea!=null)
		{
			// Compute occupied zone by the accessory :
			float fWidth = rAccessory.size.Width;
			float fThickness = Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness;
			float fTotalWidth = fWidth+fThickness*2;
			float fHalfTotalWidth = fTotalWidth*0.5f;
			
			// Stud anchors are compared in the bay's frame, so the accessory's x is taken from its
			// world position converted into bay space rather than from its local position.
			Vector3 f3LocalPosition = rBay.transform.InverseTransformPoint(rAccessory.transform.position);
			float fLocalPositionX = f3LocalPosition.x;
			
			// The stud the area has given this accessory is excluded below, so the accessory never
			// collides with its own stud.
			Stud rAccessoryStud = rGoodInterGirtsArea.GetAccessoryStud(rAccessory);
			
			SnapAnchor rAccessoryStudAnchor = null;
			if(rAccessoryStud!=null)
				rAccessoryStudAnchor = rAccessoryStud.Anchor;
			List<SnapAnchor> oStudAnchors = rGoodInterGirtsArea.Studs.Anchors;
			
			// Check if we will overlapped one stud :
			
			float fMin = fLocalPositionX - fHalfTotalWidth;
			float fMax = fLocalPositionX + fHalfTotalWidth;
			
			foreach(SnapAnchor oStudAnchor2d in oStudAnchors)
			{
				if(oStudAnchor2d == rAccessoryStudAnchor)
					continue;
				
				// Same shrunk overlap test as for girts: spans that only touch within the
				// tolerance are accepted.
				if(fMin < oStudAnchor2d.Max-overlapTolerance && fMax > oStudAnchor2d.Min+overlapTolerance)
					return false;
			}
			
			return true;
		}
		
		// Reached only when the centre lies in no inter-girt area.
		return false;
	}
}
