/*
 * Rejects a drop when the dragged accessory's polygon overlaps the polygon of any other accessory
 * already on the target surface.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/CantDropOnOtherAccessory")]
public class CantDropOnOtherAccessory : DropValidator
{
	public override bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		Accessory rAccessory = Accessory;
		
		List<Accessory> oAccessories = a_rSurface.Accessories.GetAccessoryList();
		
		foreach(Accessory rAccessoryOnSurface in oAccessories)
		{
			// The surface list can contain the dragged accessory itself, which would always
			// overlap its own polygon.
			if(rAccessoryOnSurface == rAccessory)
				continue;
				
			if(rAccessory.polygonShape.polygon.Overlaps(rAccessoryOnSurface.polygonShape.polygon))
				return false;
		}
		
		return true;
	}
}
