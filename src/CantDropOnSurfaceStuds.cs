/*
 * Rejects a drop when the accessory's widened horizontal span crosses any stud in the inter-girt
 * areas it currently spans, across every bay involved. Stud anchors from each bay are shifted into
 * surface space before being compared with the accessory's local x.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/CantDropOnSurfaceStuds")]
public class CantDropOnSurfaceStuds : DropValidator
{
	public	float			overlapTolerance 	= 0.01f;
	
	/// <summary>
	/// Studs of any type in this list are skipped and can never block a drop.
	/// </summary>
	public	List<EStudType>	ignoredStudTypes	= new List<EStudType>();
	
	public override bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		Accessory rAccessory = Accessory;
		
		// Compute occupied zone by the accessory :
		float fWidth = rAccessory.size.Width;
		float fThickness = Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness;
		float fTotalWidth = fWidth+fThickness*2;
		float fHalfTotalWidth = fTotalWidth*0.5f;
		
		float fLocalPositionX = rAccessory.transform.localPosition.x;
		
		List<SnapAnchor> oTrimmersAnchors = new List<SnapAnchor>();
		
		// The areas come from the dragging controller's current inter-girt area info, so they
		// reflect the last update of that info.
		foreach(InterGirtsArea rInterGirtsArea in rAccessory.draggingController.interGirtsAreasDraggingInfos.InterGirtsAreaList)
		{
			Stud rAccessoryStud = rInterGirtsArea.GetAccessoryStud(rAccessory);
			SnapAnchor rAccessoryAnchor = rAccessoryStud != null ? rAccessoryStud.Anchor : null;
			BuildingSurfaceBay rBay = rInterGirtsArea.Bay;
			
			// Stud anchors are bay-local; adding the bay's local x moves them into the surface
			// space of the accessory's local x.
			float fBayX = rBay.transform.localPosition.x;
			
			List<Stud> oBayStuds = rInterGirtsArea.Studs.StudsList;
			foreach(Stud oBayStud in oBayStuds)
			{
				if(ignoredStudTypes.Contains(oBayStud.StudType))
					continue;
				
				SnapAnchor rBayStudAnchor = oBayStud.Anchor;
				// The stud assigned to this accessory in that area is left out, as in the
				// single-area check.
				if(rBayStudAnchor != rAccessoryAnchor)
				{
					// A new anchor is built from the stud's anchor and offset, leaving the stud's
					// own anchor where it is.
					SnapAnchor oTrimmerAnchor = new SnapAnchor(rBayStudAnchor);
					oTrimmerAnchor.Offset(fBayX);
					
					oTrimmersAnchors.Add(oTrimmerAnchor);
				}
			}
		}
		
		float fMin = fLocalPositionX - fHalfTotalWidth;
		float fMax = fLocalPositionX + fHalfTotalWidth;
		
		foreach(SnapAnchor oTrimmerAnchor2d in oTrimmersAnchors)
		{
			// Overlap shrunk by the tolerance at both ends, so touching spans pass.
			if(fMin < oTrimmerAnchor2d.Max-overlapTolerance && fMax > oTrimmerAnchor2d.Min+overlapTolerance)
				return false;
		}
		
		return true;
	}
}
