/*
 * Follows the drag validity held by a DraggingValidityInfos and calls the valid or invalid render
 * method whenever it changes.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DragAndDrop/DraggingValidityRenderer")]
public class DraggingValidityRenderer : MonoBehaviour
{
	public DraggingValidityInfos					draggingValidityInfos;
	
	private void Awake()
	{
		draggingValidityInfos.onDraggingValidityChange += OnDraggingValidityChange;
		// Applies the current state at once, since the event only fires on later changes.
		OnDraggingValidityChange(draggingValidityInfos.IsDraggingValid);
	}
	
	private void OnDestroy()
	{
		// Unsubscribes so the infos object no longer calls into a destroyed renderer.
		draggingValidityInfos.onDraggingValidityChange -= OnDraggingValidityChange;
	}
	
	private void OnDraggingValidityChange(bool a_bIsDraggingValid)
	{
		if(a_bIsDraggingValid)
			SetValidRender();
		else
			SetInvalidRender();
	}
	
	private void SetValidRender()
	{
	}
	
	private void SetInvalidRender()
	{
	}
}
