/*
 * Rejects a drop when the accessory's rectangle on the surface overlaps any forbidden zone that
 * surface holds for another accessory. The rectangle is built in the accessory's local space from
 * its size and centre and tested against each zone's bounds.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/CantDropOnSurfaceForbiddenZone")]
public class CantDropOnSurfaceForbiddenZone : DropValidator
{
	/// <summary>
	/// When set, the rectangle is widened horizontally by the forbidden-zone thickness on both
	/// sides; height is never widened.
	/// </summary>
	public	bool									useAccessoryForbiddenZone;
	
	public override bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		Accessory rAccessory = Accessory;
		
		Vector2 f2AccessorySize = rAccessory.size.Size;
		if(useAccessoryForbiddenZone)
			f2AccessorySize.x += Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness*2f;
		
		Vector2 f2AccessoryCenter = rAccessory.transform.localPosition;
		
		// Compute current bounds :
		f2AccessoryCenter.x -= f2AccessorySize.x*0.5f;
		// Rect expects its minimum corner, so the centre is moved back by half the size: size (1,
		// 2) centred at (3, 4) gives Rect(2.5, 3, 1, 2).
		f2AccessoryCenter.y -= f2AccessorySize.y*0.5f;
		
		Rect RectangleBounds = new Rect(f2AccessoryCenter.x, f2AccessoryCenter.y, f2AccessorySize.x, f2AccessorySize.y);
		
		// Check collisions with surface forbiddens zones :
		
		List<SurfaceForbiddenZone> oForbiddenZones = WallFrames.Instance.GetSurfaceForbiddenZones(a_rSurface).ForbiddenZonesList;
		
		foreach(SurfaceForbiddenZone oForbiddenZone in oForbiddenZones)
		{
			// The accessory's own registered zone would always overlap its rectangle.
			if(oForbiddenZone.Accessory==rAccessory)
				continue;
			
			// A fixed -0.05 margin is passed to the overlap test.
			if(gkRectUtility.AreRectOverlapping(RectangleBounds, oForbiddenZone.RectangleBounds, -0.05f)==true)
				return false;
		}
		
		return true;
	}
}
