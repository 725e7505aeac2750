/*
 * Keeps a rectangular forbidden zone registered on the surface the accessory is dragged over,
 * through the wall frames singleton, keyed by surface and accessory. The zone is removed and
 * re-added every frame while dragging on a surface, on entering a surface, and on size or
 * placement change, return to last position or surface mode start. Exit, return to icon and
 * removal only remove it. The rectangle's shape depends on the chosen zone type.
 */
using System;
using System.Linq;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingModifier/DraggingModifier_AddSurfaceForbiddenZone")]
public class DraggingModifier_AddSurfaceForbiddenZone : AccessoryComponent
{
	/// <summary>
	/// Selects how ComputeForbiddenZone reshapes the accessory's size into the zone.
	/// </summary>
	public enum EForbiddenZoneType
	{
		Translucide,
		RidgePoleAccessory
	}
	
	public	AccessoryDraggingController					accessoryDraggingController;
	
	public	SurfaceDraggingInfos						surfaceDragger;

	public	EForbiddenZoneType							forbiddenZoneType;
	/// <summary>
	/// The surface the zone was last added to; DestroyLastForbiddenZone removes from this one.
	/// </summary>
	private	BuildingSurface								m_rSurface;
	
	/// <summary>
	/// Amount trimmed from each side of the zone on a roof for the Translucide type.
	/// </summary>
	public	float										toleranceOnRoof				= 0.01f;
	
	/// <summary>
	/// Removes before adding so the surface never holds two zones for this accessory.
	/// </summary>
	public void UpdateForbiddenZone()
	{
		DestroyLastForbiddenZone();
		
		if(surfaceDragger.IsOnSurface)
			CreateNewForbiddenZone();
	}
	
	/// <summary>
	/// Each subscription has a matching removal in OnDestroy.
	/// </summary>
	protected override void OnInitializeAccessoryComponent()
	{
		ModeManager.onSurfaceModeBegin+=OnSurfaceModeBegin;
		
		DraggableObject oDraggableObject = accessoryDraggingController.Accessory.draggableObject;
		oDraggableObject.afterReturnToLastSurfacePosition+=AfterReturnToLastSurfacePosition;
		oDraggableObject.onReturnToIcon+=OnReturnToIcon;
		
		surfaceDragger.onEnterSurface+=OnEnterSurface;
		surfaceDragger.onExitSurface+=OnExitSurface;
		
		accessoryDraggingController.Accessory.size.onSizeChange += OnSizeChange;
		accessoryDraggingController.Accessory.accessorySelectionParameters.placementReferential.onPlacementChange+=OnPlacementChange;
		accessoryDraggingController.Accessory.onRemoveFromSurface += OnRemoveFromSurface;
	}
	
	private void OnDestroy()
	{
		ModeManager.onSurfaceModeBegin-=OnSurfaceModeBegin;
		
		DraggableObject oDraggableObject =  accessoryDraggingController.Accessory.draggableObject;
		oDraggableObject.afterReturnToLastSurfacePosition -= AfterReturnToLastSurfacePosition;
		oDraggableObject.onReturnToIcon -= OnReturnToIcon;
		
		surfaceDragger.onEnterSurface-=OnEnterSurface;
		surfaceDragger.onExitSurface-=OnExitSurface;
		
		accessoryDraggingController.Accessory.size.onSizeChange -= OnSizeChange;
		accessoryDraggingController.Accessory.accessorySelectionParameters.placementReferential.onPlacementChange-=OnPlacementChange;
		accessoryDraggingController.Accessory.onRemoveFromSurface-=OnRemoveFromSurface;
		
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
			surfaceDragger.ReinitializeInfos(null);
			ForceUpdateForbiddenZone();
		}
    }
    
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
	
	/// <summary>
	/// Builds the zone as soon as a surface is entered rather than waiting for the next LateUpdate.
	/// </summary>
	private void OnEnterSurface()
	{
		UpdateForbiddenZone();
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
	/// No dragging infos feed this zone, so a forced update is just a rebuild.
	/// </summary>
	private void ForceUpdateForbiddenZone()
	{
		UpdateForbiddenZone();
	}
	
    /// <summary>
    /// Removes from the last surface the zone was added to; the surface reference is kept.
    /// </summary>
    private void DestroyLastForbiddenZone()
	{
		if(m_rSurface!=null)
			WallFrames.Instance.RemoveForbiddenZone(m_rSurface, accessoryDraggingController.Accessory);
    }
    
	private void CreateNewForbiddenZone()
	{
		// Overwritten on every rebuild, even with null, in which case nothing is added.
		m_rSurface = surfaceDragger.Surface;
		
		if(m_rSurface != null)
		{
			Vector2 f2Center;
			Vector2 f2Size;
			ComputeForbiddenZone(m_rSurface, out f2Center, out f2Size);
			WallFrames.Instance.AddForbiddenZone(m_rSurface, accessoryDraggingController.Accessory, f2Center, f2Size);
		}
	}
	
	/// <summary>
	/// The centre is the accessory's position in the surface origin's frame, with z dropped by the
	/// Vector2 conversion. Translucide on a roof widens by one roof panel on each side and then
	/// trims the tolerance from every side: size (1, 2), panel 0.9, tolerance 0.01 gives (2.78,
	/// 1.98); off a roof the size is unchanged. RidgePoleAccessory adds the forbidden-zone
	/// thickness on each side and keeps only the lower half of the height: height 2 centred at y 5
	/// gives height 1 centred at 4.5, covering 4 to 5.
	/// </summary>
	private void ComputeForbiddenZone(BuildingSurface a_rSurface, out Vector2 a_f2ForbiddenZoneCenter, out Vector2 a_f2ForbiddenZoneSize)
	{
		Accessory		rAccessory				= accessoryDraggingController.Accessory;
		
		a_f2ForbiddenZoneCenter = a_rSurface.Origin.transform.InverseTransformPoint(rAccessory.transform.position);
		a_f2ForbiddenZoneSize = rAccessory.size.Size;
		
		switch(forbiddenZoneType)
		{
			case EForbiddenZoneType.Translucide:
				if(surfaceDragger.Surface.surfaceType == ESurfaceType.Roof)
				{
					a_f2ForbiddenZoneSize.x += BuildingShapeAndDimensions.Instance.GetPanelWidth(ESurfaceType.Roof)*2;
					a_f2ForbiddenZoneSize -= Vector2.one*toleranceOnRoof*2;
				}
				break;
			
			case EForbiddenZoneType.RidgePoleAccessory:
				a_f2ForbiddenZoneSize.x += Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness*2;
				a_f2ForbiddenZoneSize.y *= 0.5f;
				a_f2ForbiddenZoneCenter.y -= a_f2ForbiddenZoneSize.y*0.5f;
				break;
		}
	}
}
