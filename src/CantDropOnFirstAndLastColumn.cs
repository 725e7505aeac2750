/*
 * Rejects a drop unless the accessory's horizontal span, widened by the forbidden-zone thickness
 * on both sides, lies between the half-columns at the two ends of the surface.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/CantDropOnFirstAndLastColumn")]
public class CantDropOnFirstAndLastColumn : DropValidator
{
	public	float		overlapTolerance 		= 0.01f;
	
	public override bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		Accessory rAccessory = Accessory;
		
		float fAccessoryWidth = rAccessory.size.Width;
		// The forbidden-zone thickness is added on each side, so a 1.0 wide accessory with a 0.1
		// thickness occupies 1.2, i.e. 0.6 either side of its centre.
		float fTotalWidth = fAccessoryWidth + Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness*2f;
		float fHalfWidth = fTotalWidth*0.5f;
		float fLocalPosition = rAccessory.transform.localPosition.x;
		float fMin = fLocalPosition - fHalfWidth;
		float fMax = fLocalPosition + fHalfWidth;
		
		float fColumnHalfWidth = Parameters_Columns.Instance.ColumnHalfWidth;
		
		float fSurfaceLength = a_rSurface.Polygon.ComputeLocalWidth();
		
		// The allowed range starts and ends half a column inside the surface: a 10 long surface
		// with a 0.1 column half width gives 0.1 to 9.9, which contains an accessory centred at 2
		// spanning 1.4 to 2.6.
		float fSurfaceMin = fColumnHalfWidth;
		float fSurfaceMax = fSurfaceLength - fColumnHalfWidth;
		
		if(gkSegment1DUtility.SegmentContainsSegment_MinMax(fSurfaceMin, fSurfaceMax, fMin, fMax, overlapTolerance)==false)
			return false;
		
		return true;
	}
}
