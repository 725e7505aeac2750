/*
 * Tracks whether a dragged object counts as being on the edited building surface, and raises
 * onEnterSurface or onExitSurface when that state flips. While draggingMover is dragging, each
 * LateUpdate takes the surface from ModeManager and runs the entry or exit test chosen by
 * enterAndExitMode. ReinitializeInfos forces an exit notification first, then re-evaluates against
 * a given surface.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/SurfaceDraggingInfos")]
public class SurfaceDraggingInfos : MonoBehaviour
{

	#region Public Data Types
	
	/// <summary>
	/// Modes 1 and 2 pair a loose test with a strict one: mode 1 enters when the centre is in but
	/// leaves only when every vertex is out, while mode 2 enters only when all vertices are in and
	/// leaves once any vertex is out.
	/// </summary>
	public enum EEnterAndExitSurfaceMode
	{
		EnterWhenCenterInExitWhenCenterOut			= 0,
		EnterWhenCenterInExitWhenAllVerticesOut		= 1,
		EnterWhenAllVertexInExitWhenAtLeastOneVertexOut		= 2,
		RidgePole									= 3,
		AllwaysIn									= 4
	}

	#endregion

	#region Public Members

	public System.Action									onEnterSurface;
	
	public System.Action									onExitSurface;

	public gkDraggingMover									draggingMover;
	
	public EEnterAndExitSurfaceMode							enterAndExitMode;

	public gkPolygonShape									polygonShape			= null;

	public float											ridgePoleSnapDistance	= 1f;

	public bool												forbidSpaceUnderGutter	= true;

	#endregion
	
	#region Private Members

	private bool 											m_bConstrained;

	private BuildingSurface			 						m_rSurface;

	#endregion

	#region Public Properties

	/// <summary>
	/// The constrained state counts here only while dragging; IsOnSurface keeps reporting it after
	/// the drag stops.
	/// </summary>
	public bool												IsDraggingOnSurface				{ get { return draggingMover.IsDragging && m_bConstrained; } }

	public bool												IsOnSurface						{ get { return m_bConstrained; } }
	
	public BuildingSurface									Surface							{ get { return m_rSurface; } }

	#endregion

	#region Public Methods
	
	public void		ReinitializeInfos( BuildingSurface a_rSurface = null )
	{
		// exit the current surface if necessary
		if( m_bConstrained == true ) 
		{
			m_bConstrained			= false;
			
			// Notify
			if( onExitSurface != null ) 
			{
				onExitSurface();
			}
		}
		
		UpdateConstraint( a_rSurface );
	}

	#endregion
	
	#region LifeCycle

	private void		LateUpdate()
	{
		if( draggingMover.IsDragging ) 
		{
			UpdateConstraint();
		}
	}

	#endregion
	
	#region Private Methods
	
	private void	UpdateConstraint( BuildingSurface a_rSurface = null )
	{
		// A null argument, as from LateUpdate, falls back to the edited surface; with no surface
		// at all the state is cleared without any notification.
		if( a_rSurface == null ) 
		{
			m_rSurface		= ModeManager.Instance.EditedSurface;
		}
		else 
		{
			m_rSurface		= a_rSurface;
		}

		if( m_rSurface == null ) 
		{
			m_bConstrained		= false;
		}
		else 
		{
			// Only the test for the opposite state runs, so each call fires at most one
			// notification.
			if( m_bConstrained == true ) 
			{
				if( CanExitTheSurface() == true ) 
				{
					m_bConstrained			= false;
					
					// Notify
					if( onExitSurface != null ) 
					{
						onExitSurface();
					}
				}
			} 
			else 
			{
				if( CanEnterTheSurface() == true ) 
				{
					m_bConstrained			= true;
					
					// Notify
					if( onEnterSurface != null ) 
					{
						onEnterSurface();
					}
				}
			}
		}
	}

	private bool CanEnterTheSurface()
	{
		switch( enterAndExitMode ) 
		{
			case EEnterAndExitSurfaceMode.EnterWhenCenterInExitWhenCenterOut:
				return IsCenterInTheSurface();
				
			case EEnterAndExitSurfaceMode.EnterWhenCenterInExitWhenAllVerticesOut:
				return IsCenterInTheSurface();
				
			case EEnterAndExitSurfaceMode.EnterWhenAllVertexInExitWhenAtLeastOneVertexOut:
				return AreAllVerticesIn();

			case EEnterAndExitSurfaceMode.RidgePole:
				return IsNearRidgePole();

			case EEnterAndExitSurfaceMode.AllwaysIn:
				return true;

			default:
				break;
		};
		
		// An unlisted mode never enters, and CanExitTheSurface makes such a mode always exit.
		return false;
	}
	
	private bool CanExitTheSurface()
	{
		switch( enterAndExitMode ) 
		{
			case EEnterAndExitSurfaceMode.EnterWhenCenterInExitWhenCenterOut:
				return !IsCenterInTheSurface();
				
			case EEnterAndExitSurfaceMode.EnterWhenCenterInExitWhenAllVerticesOut:
				return AreAllVerticesOut();
				
			case EEnterAndExitSurfaceMode.EnterWhenAllVertexInExitWhenAtLeastOneVertexOut:
				return ThereIsAtLeastOneVertexOut();
				
			case EEnterAndExitSurfaceMode.RidgePole:
				return !IsNearRidgePole();

			case EEnterAndExitSurfaceMode.AllwaysIn:
				return false;

			default:
				break;
		};
		
		return true;
	}
	
	private bool	ThereIsAtLeastOneVertexOut()
	{
		gkPolygon2DWithTransform	rPolygon	= m_rSurface.Polygon;
		
		if( rPolygon.ContainsAsConvex( polygonShape.polygon, draggingMover.DraggingMovementCamera ) == false ) 
		{
			return true;
		}
		
		return false;
	}
	
	private bool	AreAllVerticesOut()
	{
		gkPolygon2DWithTransform	rPolygon	= m_rSurface.Polygon;
		
		if( rPolygon.ContainsAtLeastAPointAsConvex( polygonShape.polygon, draggingMover.DraggingMovementCamera ) == false ) 
		{
			return true;
		}
		
		return false;
	}
	
	private bool	AreAllVerticesIn()
	{
		gkPolygon2DWithTransform	rPolygon	= m_rSurface.Polygon;
		
		if( rPolygon.ContainsAsConvex( polygonShape.polygon, draggingMover.DraggingMovementCamera ) == true ) 
		{
			return true;
		}
		
		return false;
	}
	
	private bool 	IsCenterInTheSurface()
	{
		gkPolygon2DWithTransform	rPolygon	= m_rSurface.Polygon;
		
		if( rPolygon.ContainsAsConvex( transform.position, draggingMover.DraggingMovementCamera ) == true ) 
		{
			return true;
		}
		
		return false;
	}

	private bool	IsNearRidgePole()
	{
		RidgePole		rRidgePole		= m_rSurface.RidgePole;
		// A surface without a ridge pole never counts as near, so RidgePole mode cannot enter it
		// and always exits.
		if( rRidgePole == null ) 
		{
			return false;
		}

		Vector3			oPosition		= draggingMover.transform.position;

		gkPolygon2DWithTransform	rPolygon			= m_rSurface.Polygon;

		// The mover position is projected onto the surface plane through the dragging camera, then
		// expressed in BuildingSurfaces space before its distance to the ridge-pole segment is
		// measured.
		oPosition					= rPolygon.polygonXYPlaneTransform.TransformPoint( rPolygon.ProjectIntoLocalSpace( oPosition, draggingMover.DraggingMovementCamera ) );

		oPosition					= BuildingSurfaces.Instance.transform.InverseTransformPoint( oPosition );

		// Counts as near at a distance of at most ridgePoleSnapDistance, e.g. with the default of
		// 1, a distance of 0.8 enters and 1.2 exits.
		if( gkSegment3DUtility.PointToSegmentDistance( oPosition, rRidgePole.Begin, rRidgePole.End ) <= ridgePoleSnapDistance ) 
		{
			return true;
		}

		return false;
	}

	#endregion
}
