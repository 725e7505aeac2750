/*
 * Combines a list of drop rules with a logical AND and registers itself on the accessory when
 * plugged in.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/DropValidators")]
public class DropValidators : AccessoryPlugin
{
	public bool									conflictWithBracedBay;
	
	public	List<DropValidator>					dropValidators;
	
	public bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		// Stops at the first rule that fails, so later rules are not evaluated; an empty list
		// accepts the placement.
		foreach(DropValidator oDropValidator in dropValidators)
		{
			if(oDropValidator.IsPlacementValid(a_rSurface) == false)
				return false;
		}
		
		return true;
	}
	
	protected override void OnPlug()
	{
		// Makes this list the one the accessory uses to validate drops.
		Accessory.dropValidators = this;
	}
}
