/*
 * Base drop rule: accepts any placement unless a subclass overrides the check, and reaches the
 * accessory through its owning validator list.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DropValidator/DropValidator")]
public class DropValidator : MonoBehaviour
{
	public	DropValidators		dropValidators;
	
	/// <summary>
	/// Requires dropValidators to be assigned before use.
	/// </summary>
	public	Accessory			Accessory						{get{return dropValidators.Accessory;}}
	
	public virtual bool IsPlacementValid(BuildingSurface a_rSurface)
	{
		return true;
	}
}
