/*
 * Keeps the girts an accessory is attached to in step with where girt snapping places it. Each
 * refresh detaches from every girt recorded in m_oAttachedGirts, then attaches to each girt that
 * girtDraggingInfos lists and records it, so the recorded list mirrors the last attach. Refreshes
 * come from drag events, height or placement changes, and every LateUpdate while dragging on a
 * surface. Leaving the surface, returning to the icon, removal and destruction only detach.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_AttachOnGirt")]
public class DraggingConstraint_AttachOnGirt : AccessoryComponent 
{

	// public fields
	#region Public Members

	public AccessoryDraggingController			accessoryDraggingController;
	
	public SurfaceDraggingInfos					surfaceDragger;
	
	public GirtDraggingInfos					girtDraggingInfos;
	
	#endregion

	// private fields
	#region Private Members
	
	private List<Girt>							m_oAttachedGirts								= new List<Girt>();

	#endregion

	#region Public Methods
	
	/// <summary>
	/// Recomputes the girt infos first so Attach reads the current list, but unlike
	/// ForceUpdateAttachement it does not refresh the bay infos.
	/// </summary>
	public void		UpdateGirtAttachement()
	{
		girtDraggingInfos.UpdateInfos();

		Detach();

		Attach();
	}

	#endregion
	
	#region AccessoryComponent Override

	protected override void OnInitializeAccessoryComponent()
	{
		DraggableObject		rDraggable		= accessoryDraggingController.Accessory.draggableObject;

		rDraggable.afterReturnToLastSurfacePosition	+= AfterReturnToLastSurfacePosition;

		rDraggable.onReturnToIcon			+= OnReturnToIcon;

		surfaceDragger.onEnterSurface		+= OnEnterSurface;
		
		surfaceDragger.onExitSurface		+= OnExitSurface;

		accessoryDraggingController.Accessory.size.onHeightChange += OnHeightChange;

		accessoryDraggingController.Accessory.accessorySelectionParameters.placementReferential.onPlacementChange += OnPlacementChange;

		accessoryDraggingController.Accessory.onRemoveFromSurface += OnRemoveFromSurface;
	}

	/// <summary>
	/// Removes the same handlers that OnInitializeAccessoryComponent added, then calls Detach so
	/// every girt recorded here has Detach called before the component goes away.
	/// </summary>
	private void	OnDestroy()
	{
		DraggableObject		rDraggable		= accessoryDraggingController.Accessory.draggableObject;
		
		rDraggable.afterReturnToLastSurfacePosition	-= AfterReturnToLastSurfacePosition;
		
		rDraggable.onReturnToIcon			-= OnReturnToIcon;

		surfaceDragger.onEnterSurface		-= OnEnterSurface;
		
		surfaceDragger.onExitSurface		-= OnExitSurface;

		accessoryDraggingController.Accessory.size.onHeightChange -= OnHeightChange;
		
		accessoryDraggingController.Accessory.accessorySelectionParameters.placementReferential.onPlacementChange -= OnPlacementChange;

		accessoryDraggingController.Accessory.onRemoveFromSurface -= OnRemoveFromSurface;

		Detach();
	}

	#endregion

	#region LifeCycle

	private void	LateUpdate()
	{
		if( surfaceDragger.IsDraggingOnSurface == true ) 
		{
			UpdateAttachement();
		}
	}

	#endregion
	
	#region Event Listeners
	
	private void	OnRemoveFromSurface()
	{
		Detach();
	}
	
	private void	OnHeightChange()
	{
		ForceUpdateAttachement();
	}
	
	private void	OnPlacementChange()
	{
		ForceUpdateAttachement();
	}

	/// <summary>
	/// Refreshes the bay infos before the girt infos, because the girt snapping reads
	/// bayDaggingInfos.Bay for its anchors and its girt lookup.
	/// </summary>
	private void	ForceUpdateAttachement()
	{
		girtDraggingInfos.bayDaggingInfos.UpdateInfos();
		
		girtDraggingInfos.UpdateInfos();
		
		UpdateAttachement();
	}

	/// <summary>
	/// Detach must come first: it clears m_oAttachedGirts and Attach appends to it, so reversing
	/// the order would leave nothing attached.
	/// </summary>
	private void	UpdateAttachement()
	{
		Detach();

		Attach();
	}

	private void	OnReturnToIcon()
	{
		Detach();
	}
	
	private void			OnEnterSurface()
	{
		Attach();
	}

	private void			OnExitSurface()
	{
		Detach();
	}
	
	private void			AfterReturnToLastSurfacePosition()
	{
		ForceUpdateAttachement();
	}
	
	#endregion
	
	#region Private Members

	/// <summary>
	/// Calls Detach on each recorded girt with the accessory, then empties the list, so a second
	/// call in a row does nothing.
	/// </summary>
	private void		Detach()
	{
		Accessory		rAccessory		= accessoryDraggingController.Accessory;

		foreach( Girt rGirt in m_oAttachedGirts ) 
		{
			rGirt.Detach( rAccessory );
		}

		m_oAttachedGirts.Clear();
	}

	private void		Attach()
	{
		Accessory		rAccessory		= accessoryDraggingController.Accessory;

		List<GirtAttachementInfos>		oGirtAttachementInfos		= girtDraggingInfos.GirtAttachementInfosList;

		foreach( GirtAttachementInfos rInfos in oGirtAttachementInfos ) 
		{
			Girt			rGirt		= rInfos.Girt;

			rGirt.Attach( rAccessory, rInfos.GirtAttachement );

			m_oAttachedGirts.Add( rGirt );
		}
	}
	
	#endregion

}
