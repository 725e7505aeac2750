/*
 * Keeps forbidden zones registered on every inter-girt area the accessory currently spans,
 * possibly in several bays, by attaching the accessory to each with a centre and width clamped to
 * that area's bay. All attachments are dropped and rebuilt every frame while dragging on a
 * surface, and on size or placement change, return to last position, or surface mode start.
 * Leaving a surface, returning to the icon or removal only detaches. The attached areas are
 * recorded so each can be detached later.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingModifier/DraggingModifier_AddInterGirtsAreasForbiddenZones")]
public class DraggingModifier_AddInterGirtsAreasForbiddenZones : AccessoryComponent
{
	/// <summary>
	/// Source of the accessory and of every accessory event subscribed below.
	/// </summary>
	public	AccessoryDraggingController					accessoryDraggingController;
	
	/// <summary>
	/// Tells whether the accessory is on a surface and raises the exit event.
	/// </summary>
	public	SurfaceDraggingInfos						surfaceDragger;
	/// <summary>
	/// Supplies the areas to attach to, and holds the bays info refreshed before it.
	/// </summary>
	public	InterGirtsAreasDraggingInfos				interGirtsAreasDraggingInfos;
	/// <summary>
	/// May be null; it is then skipped when infos are refreshed.
	/// </summary>
	public	SurfaceStudsDraggingInfos					surfaceStudsDraggingInfos;

	/// <summary>
	/// Every area this accessory is attached to right now; emptied on each detach.
	/// </summary>
	private	List<InterGirtsArea>						m_oAttachedInterGirtsAreas									= new List<InterGirtsArea>();
	
	/// <summary>
	/// Returns the live list itself, so callers see it change on every rebuild.
	/// </summary>
	public List<InterGirtsArea> AttachedInterGirtsArea {get{return m_oAttachedInterGirtsAreas;}}

	/// <summary>
	/// Always detaches from all areas first, so no area keeps a stale zone, and only reattaches
	/// while on a surface.
	/// </summary>
	public void UpdateForbiddenZone()
	{
		DestroyLastForbiddenZone();
		
		if(surfaceDragger.IsOnSurface)
			CreateNewForbiddenZone();
	}
	
	/// <summary>
	/// Each subscription has a matching removal in OnDestroy; keep the two in step.
	/// </summary>
	protected override void OnInitializeAccessoryComponent()
	{
		ModeManager.onSurfaceModeBegin+=OnSurfaceModeBegin;
		
		DraggableObject oDraggableObject = accessoryDraggingController.Accessory.draggableObject;
		oDraggableObject.afterReturnToLastSurfacePosition+=AfterReturnToLastSurfacePosition;
		oDraggableObject.onReturnToIcon+=OnReturnToIcon;
		
		surfaceDragger.onExitSurface+=OnExitSurface;
		
		accessoryDraggingController.Accessory.size.onSizeChange += OnSizeChange;
		accessoryDraggingController.Accessory.accessorySelectionParameters.placementReferential.onPlacementChange+=OnPlacementChange;
		accessoryDraggingController.Accessory.onRemoveFromSurface += OnRemoveFromSurface;
	}
	
	/// <summary>
	/// Also detaches from every recorded area.
	/// </summary>
	private void OnDestroy()
	{
		ModeManager.onSurfaceModeBegin-=OnSurfaceModeBegin;
		
		DraggableObject oDraggableObject =  accessoryDraggingController.Accessory.draggableObject;
		oDraggableObject.afterReturnToLastSurfacePosition -= AfterReturnToLastSurfacePosition;
		oDraggableObject.onReturnToIcon -= OnReturnToIcon;
		
		surfaceDragger.onExitSurface-=OnExitSurface;
		
		accessoryDraggingController.Accessory.size.onSizeChange -= OnSizeChange;
		accessoryDraggingController.Accessory.accessorySelectionParameters.placementReferential.onPlacementChange-=OnPlacementChange;
		accessoryDraggingController.Accessory.onRemoveFromSurface -= OnRemoveFromSurface;

		DestroyLastForbiddenZone();
	}
	
	/// <summary>
	/// Rebuilds every frame during a drag, after the frame's Update calls.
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
			// Dragging infos are reset before the forced refresh.
			surfaceDragger.ReinitializeInfos(null);
			ForceUpdateForbiddenZone();
		}
    }
    
    /// <summary>
    /// Listens to the whole size, unlike the single-area modifier which only follows width.
    /// </summary>
    private void OnSizeChange()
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
	/// Refreshes bays info, then inter-girt areas info, then surface stud info, so
	/// CreateNewForbiddenZone reads a current area list when run outside a drag frame.
	/// </summary>
	private void ForceUpdateForbiddenZone()
	{
		interGirtsAreasDraggingInfos.baysDraggingInfos.UpdateInfos();
		interGirtsAreasDraggingInfos.UpdateInfos();
		
		if(surfaceStudsDraggingInfos!=null)
			surfaceStudsDraggingInfos.UpdateInfos();
		
		UpdateForbiddenZone();
	}
	
    private void DestroyLastForbiddenZone()
	{
		// Null entries are skipped.
		foreach(InterGirtsArea oInterGirtsArea in m_oAttachedInterGirtsAreas)
			if(oInterGirtsArea != null)
				oInterGirtsArea.Detach(accessoryDraggingController.Accessory);
		
		// Emptying the list makes repeated calls harmless.
		m_oAttachedInterGirtsAreas.Clear();
    }
    
	private void CreateNewForbiddenZone()
	{
		// An empty area list leaves the accessory attached nowhere.
		foreach(InterGirtsArea oInterGirtsArea in interGirtsAreasDraggingInfos.InterGirtsAreaList)
		{	
			float fCenter;
			float fWidth;
			ComputeForbiddenZone(oInterGirtsArea.Bay, out fCenter, out fWidth);
			oInterGirtsArea.Attach(accessoryDraggingController.Accessory, fCenter, fWidth);
			m_oAttachedInterGirtsAreas.Add(oInterGirtsArea);
		}
	}
	
	/// <summary>
	/// The centre is the accessory's x in the bay's frame and the width adds the forbidden-zone
	/// thickness on both sides. Both are then passed, with a bay segment centred at half the bay
	/// length and as long as the bay, e.g. centre 1.5 and length 3 spanning 0 to 3, to the clamp
	/// helper, whose outputs are the zone stored on the area.
	/// </summary>
	private void ComputeForbiddenZone(BuildingSurfaceBay a_rBay, out float a_fForbiddenZoneCenter, out float a_fForbiddenZoneWidth)
	{
		Accessory		rAccessory				= accessoryDraggingController.Accessory;
		
		float fWidthCenter = a_rBay.transform.InverseTransformPoint(rAccessory.transform.position).x;

		float fWidth = rAccessory.size.Width + Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness * 2;
		
		
		float fBayCenter = a_rBay.bayLength*0.5f;
		
		float fBayLength = a_rBay.bayLength;
		
		gkSegment1DUtility.ClampSegmentInSegment_Center(fWidthCenter, fWidth, fBayCenter, fBayLength, out a_fForbiddenZoneCenter, out a_fForbiddenZoneWidth);
	}
}
