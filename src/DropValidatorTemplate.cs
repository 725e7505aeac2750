/*
 * A validator whose check accepts every placement, laid out as a new rule would override it.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/DropValidatorTemplate")]
public class DropValidatorTemplate : DropValidator
{
	public override bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		return true;
	}
}
