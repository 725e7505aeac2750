/*
 * Keeps a forbidden zone registered on the single inter-girt area the accessory is over, by
 * attaching the accessory to that area with a centre and width. The zone is torn down and rebuilt
 * every frame while dragging on a surface, and again on events such as width or placement change,
 * return to last position, or surface mode start. Any path that takes the accessory off a surface
 * only detaches it. At most one area is attached at a time and it is remembered so it can be
 * detached later.
 */
using System;
using System.Linq;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingModifier/DraggingModifier_AddInterGirtsAreaForbiddenZone")]
public class DraggingModifier_AddInterGirtsAreaForbiddenZone : AccessoryComponent
{
	/// <summary>
	/// Source of the accessory itself and of every accessory event subscribed below.
	/// </summary>
	public	AccessoryDraggingController					accessoryDraggingController;
	
	/// <summary>
	/// Tells whether the accessory is on a surface and raises the exit event.
	/// </summary>
	public	SurfaceDraggingInfos						surfaceDragger;
	/// <summary>
	/// Supplies the area to attach to, and holds the bay info refreshed before it.
	/// </summary>
	public	InterGirtsAreaDraggingInfos					interGirtsAreaDraggingInfos;
	/// <summary>
	/// May be null; it is then skipped when infos are refreshed.
	/// </summary>
	public	StudDraggingInfos							studDraggingInfos;

	/// <summary>
	/// The area currently holding this accessory's zone, or null when none is attached.
	/// </summary>
	private	InterGirtsArea								m_rAttachedInterGirtsArea;
	
	/// <summary>
	/// Always detaches first, so the accessory is never attached to two areas, and only reattaches
	/// while on a surface.
	/// </summary>
	public void UpdateForbiddenZone()
	{
		DestroyLastForbiddenZone();
		
		if(surfaceDragger.IsOnSurface)
			CreateNewForbiddenZone();
	}
	
	/// <summary>
	/// Each subscription here has a matching removal in OnDestroy; adding one without the other
	/// leaves a handler on a destroyed component.
	/// </summary>
	protected override void OnInitializeAccessoryComponent()
	{
		ModeManager.onSurfaceModeBegin+=OnSurfaceModeBegin;
		
		DraggableObject oDraggableObject = accessoryDraggingController.Accessory.draggableObject;
		oDraggableObject.afterReturnToLastSurfacePosition+=AfterReturnToLastSurfacePosition;
		oDraggableObject.onReturnToIcon+=OnReturnToIcon;
		
		surfaceDragger.onExitSurface+=OnExitSurface;
		
		accessoryDraggingController.Accessory.size.onWidthChange += OnWidthChange;
		accessoryDraggingController.Accessory.accessorySelectionParameters.placementReferential.onPlacementChange+=OnPlacementChange;
		accessoryDraggingController.Accessory.onRemoveFromSurface += OnRemoveFromSurface;
	}
	
	/// <summary>
	/// Also detaches any remaining zone so the area does not keep this accessory.
	/// </summary>
	private void OnDestroy()
	{
		ModeManager.onSurfaceModeBegin-=OnSurfaceModeBegin;
		
		DraggableObject oDraggableObject =  accessoryDraggingController.Accessory.draggableObject;
		oDraggableObject.afterReturnToLastSurfacePosition -= AfterReturnToLastSurfacePosition;
		oDraggableObject.onReturnToIcon -= OnReturnToIcon;
		
		surfaceDragger.onExitSurface-=OnExitSurface;
		
		accessoryDraggingController.Accessory.size.onWidthChange -= OnWidthChange;
		accessoryDraggingController.Accessory.accessorySelectionParameters.placementReferential.onPlacementChange-=OnPlacementChange;
		accessoryDraggingController.Accessory.onRemoveFromSurface -= OnRemoveFromSurface;
		
		DestroyLastForbiddenZone();
	}
	
	/// <summary>
	/// Rebuilds every frame during a drag; LateUpdate runs after the frame's Update calls.
	/// </summary>
	private void LateUpdate()
	{
		if(surfaceDragger.IsDraggingOnSurface)
			UpdateForbiddenZone();
	}
	
	private void OnRemoveFromSurface()
	{
		DestroyLastForbiddenZone();
	}
	
    private void OnSurfaceModeBegin()
    {
    	// Only reacts when the surface entering edit mode is one this accessory belongs to.
    	if(accessoryDraggingController.Accessory.Surfaces.Contains(ModeManager.Instance.EditedSurface))
		{
			// Dragging infos are reset before the forced refresh so the zone is rebuilt from fresh
			// values.
			surfaceDragger.ReinitializeInfos(null);
			ForceUpdateForbiddenZone();
		}
    }
    
    /// <summary>
    /// Only width affects the zone, so height changes are not subscribed.
    /// </summary>
    private void OnWidthChange()
	{
		DraggableObject oDraggableObject = accessoryDraggingController.Accessory.draggableObject;
		if(oDraggableObject.DraggableObjectState == EDraggableObjectState.OnSurface)
			ForceUpdateForbiddenZone();
	}
	
	private void OnPlacementChange()
	{
		DraggableObject oDraggableObject = accessoryDraggingController.Accessory.draggableObject;
		if(oDraggableObject.DraggableObjectState == EDraggableObjectState.OnSurface)
			ForceUpdateForbiddenZone();
	}
	
	private void OnReturnToIcon()
	{
		DestroyLastForbiddenZone();
	}
	
	private void OnExitSurface()
	{
		DestroyLastForbiddenZone();
	}
	
	private void AfterReturnToLastSurfacePosition()
	{
		ForceUpdateForbiddenZone();
	}
	
	/// <summary>
	/// Refreshes bay info, then inter-girt area info, then stud info, so the area read in
	/// CreateNewForbiddenZone is current when this runs outside a frame's drag update.
	/// </summary>
	private void ForceUpdateForbiddenZone()
	{
		interGirtsAreaDraggingInfos.bayDraggingInfo.UpdateInfos();
		interGirtsAreaDraggingInfos.UpdateInfos();
		
		if(studDraggingInfos!=null)
			studDraggingInfos.UpdateInfos();
		
		UpdateForbiddenZone();
	}
	
    /// <summary>
    /// Clearing the field makes repeated calls harmless: the second call finds nothing to detach.
    /// </summary>
    private void DestroyLastForbiddenZone()
	{
		if(m_rAttachedInterGirtsArea != null)
			m_rAttachedInterGirtsArea.Detach(accessoryDraggingController.Accessory);
		
		m_rAttachedInterGirtsArea = null;
    }
    
	private void CreateNewForbiddenZone()
	{
		// The field is set even when the area is null, in which case nothing is attached.
		m_rAttachedInterGirtsArea = interGirtsAreaDraggingInfos.InterGirtsArea;
		
		if(m_rAttachedInterGirtsArea != null)
		{
			float fCenter;
			float fWidth;
			ComputeForbiddenZone(m_rAttachedInterGirtsArea.Bay, out fCenter, out fWidth);
			m_rAttachedInterGirtsArea.Attach(accessoryDraggingController.Accessory, fCenter, fWidth);
		}
	}
	
	/// <summary>
	/// The centre is the accessory's x in the bay's frame; the width adds the forbidden-zone
	/// thickness on both sides, so 1.2 with a 0.05 thickness gives 1.3. No clamping to the bay is
	/// applied here.
	/// </summary>
	private void ComputeForbiddenZone(BuildingSurfaceBay a_rBay, out float a_fForbiddenZoneCenter, out float a_fForbiddenZoneWidth)
	{
		Accessory		rAccessory				= accessoryDraggingController.Accessory;
		
		a_fForbiddenZoneCenter = a_rBay.transform.InverseTransformPoint(rAccessory.transform.position).x;

		a_fForbiddenZoneWidth = rAccessory.size.Width + Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness * 2;
	}
}
