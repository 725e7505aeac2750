/*
 * Computes an accessory's vertical attachment height on a wall bay and which girts it should be
 * fixed to. Three snap candidates are tried from the accessory's local height: the centre of the
 * current inter-girt area (skipped when forced), the surface forbidden zones, and the bay's girt
 * anchors. The candidate needing the smallest shift is applied. The girt snap is then rerun at the
 * new height to record a GirtAttachementInfos for each side that lands on a girt anchor.
 * DraggingConstraint_AttachOnGirt reads GirtAttachementInfosList to attach.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingInfos/GirtDraggingInfos")]
public class GirtDraggingInfos : DraggingInfos
{

	#region Public Members

	public BayDraggingInfos 					bayDaggingInfos;

	public InterGirtsAreaDraggingInfos			interGirtsAreaDraggingInfos;

	#endregion

	#region Private Members

	private float 								m_fAttachementHeight;
	
	private bool 								m_bMustBeSnapped;

	private bool 								m_bHasBeenSnapped;

	private bool 								m_bSnappedOnCenter;

	private List<GirtAttachementInfos>		 	m_oGirtAttachementInfosList		= new List<GirtAttachementInfos>();

	#endregion

	#region Public Properties
	
	/// <summary>
	/// Snap threshold for every candidate below, and the same value the stud infos use: the
	/// attached-girt thickness.
	/// </summary>
	public float			GirtAttachementDistance		{ get { return Parameters_Girts.Instance.AttachedGirtThickness; } }

	public bool				MustBeSnapped				{ get { return m_bMustBeSnapped; } }

	/// <summary>
	/// True only when the centre candidate won the last update and a caller has since called
	/// HasBeenSnapped, since each update resets both flags.
	/// </summary>
	public bool				SnappedOnCenter				{ get { return m_bSnappedOnCenter && m_bHasBeenSnapped; } }

	public float			AttachementHeight			{ get { return m_fAttachementHeight; } }

	public void				HasBeenSnapped()			{ m_bHasBeenSnapped = true; }

	public List<GirtAttachementInfos>				GirtAttachementInfosList		{ get { return this.m_oGirtAttachementInfosList; } }

	#endregion

	#region Lifecycle

	// Update the infos.
	protected override void OnUpdateInfos( bool a_bForced )
	{
		// Every result is reset first, so an update where no candidate snaps leaves no girts
		// listed and keeps the raw local height.
		m_bMustBeSnapped			= false;
		m_bHasBeenSnapped			= false;
		m_bSnappedOnCenter			= false;

		m_oGirtAttachementInfosList.Clear();

		m_fAttachementHeight		= accessoryDraggingController.Accessory.transform.localPosition.y;
		
		List<float>		oSnapMovement	= new List<float>();
		List<bool>		oSnapCondition	= new List<bool>();
		
		
		float			fSnapMovement;

		// Snap on center
		if( !a_bForced ) 
		{
			// The 0f placeholder is overwritten right after, which keeps oSnapMovement and
			// oSnapCondition the same length and aligned by index.
			oSnapMovement.Add( 0f );
			oSnapCondition.Add( SnapOnCenter( out fSnapMovement ) );

			oSnapMovement[ oSnapMovement.Count-1 ]	= fSnapMovement;
		}
		
		// Snap on forbidden zone
		oSnapMovement.Add( 0f );
		oSnapCondition.Add( SnapOnForbiddenZone( out fSnapMovement ) );

		oSnapMovement[ oSnapMovement.Count-1 ]	= fSnapMovement;
		
		// Snap on girt
		SnapResult	oSnapResult_Bottom;
		SnapResult	oSnapResult_Top;
		
		oSnapMovement.Add( 0f );
		oSnapCondition.Add( SnapOnGirt( out oSnapResult_Bottom, out oSnapResult_Top, out fSnapMovement ) );
		
		oSnapMovement[ oSnapMovement.Count-1 ]	= fSnapMovement;
		
		// The smallest movement wins. The comparison below is strict, so on equal movements the
		// earlier candidate is kept.
		int		iFlagIndex				= 0;
		// Example: if all three candidates snap with movements 0.03, -0.01 and 0.02, their norms
		// are 0.03, 0.01 and 0.02, so index 1 wins; a candidate that does not snap is ignored
		// whatever its movement.
		float	fBestSnap				= Mathf.Infinity;
		int		iFlagWithBestSnap		= -1;

		// get the best result
		foreach( bool bSnapCondition in oSnapCondition )
		{
			if( bSnapCondition == true ) 
			{
				m_bMustBeSnapped		= true;

				float	fSnapMovementNorm	= Mathf.Abs( oSnapMovement[ iFlagIndex ] );
				if( fSnapMovementNorm < fBestSnap ) 
				{
					fBestSnap				= fSnapMovementNorm;
					iFlagWithBestSnap		= iFlagIndex;
				}
			}

			iFlagIndex ++;
		}

		// Is on center (index 0 is the centre candidate only when the update is not forced)
		if( !a_bForced && iFlagWithBestSnap == 0 ) 
		{
			m_bSnappedOnCenter		= true;
		}

		if( m_bMustBeSnapped == true ) 
		{
			// iFlagWithBestSnap is at least 0 here, because m_bMustBeSnapped is set only by a
			// snapping candidate, and any finite norm beats the infinite starting best.
			m_fAttachementHeight += oSnapMovement[ iFlagWithBestSnap ];
			
			// Add the girt to the list of girts to attach
			float		fSnapMovementNorm;
			// Reruns the girt snap from the shifted height so the bottom and top results describe
			// the final position, not the one before the shift.
			SnapOnGirt( out oSnapResult_Bottom, out oSnapResult_Top, out fSnapMovementNorm );
			
			AddGirtAsAttachableIfCloseEnough( oSnapResult_Bottom );
			AddGirtAsAttachableIfCloseEnough( oSnapResult_Top );
		}
	}
	
	private bool SnapOnCenter( out float a_fSnapMovement )
	{
		a_fSnapMovement				= 0f;
		
		InterGirtsArea		rInterGirtsArea			= interGirtsAreaDraggingInfos.InterGirtsArea;
		
		if( rInterGirtsArea != null ) 
		{
			// Midpoint of the area, e.g. Bottom 1 and Top 3 give 2; when no area is found, the
			// centre candidate does not snap.
			float		fAreaCenter		= rInterGirtsArea.Bottom + ( rInterGirtsArea.Top-rInterGirtsArea.Bottom ) * 0.5f;

			float		fSnappedPosition;
			
			if( SnapUtility.Snap(		m_fAttachementHeight, 
										GirtAttachementDistance, 
										fAreaCenter, 
										out fSnappedPosition ) == true ) 
			{
				// Signed shift from the current height to the snapped height, e.g. 1.98 snapped to
				// 2 gives 0.02.
				a_fSnapMovement			= fSnappedPosition - m_fAttachementHeight;
				
				return true;
			}
		}

		return false;
	}

	private bool SnapOnForbiddenZone( out float a_fSnapMovement )
	{
		a_fSnapMovement				= 0f;
		
		BuildingSurface		rSurface				= surfaceDragger.Surface;

		float				fAccessoryHeight		= accessoryDraggingController.Accessory.size.Height;
		float				fSurfaceHeight			= rSurface.Polygon.polygon2D.ComputeHeight();

		float				fAccessoryHalfHeight	= fAccessoryHeight * 0.5f;

		List<SnapAnchor>	oSurfaceForbiddenZone	= WallFrames.Instance.GetSurfaceForbiddenZones( rSurface ).GetVerticalAnchors( accessoryDraggingController.Accessory );
		
		SnapResult			oSnapResult;

		// The accessory is treated as a vertical range of its full height centred on the
		// attachment height, kept between 0 and the surface polygon's height.
		if( SnapUtility.SnapRange( m_fAttachementHeight-fAccessoryHalfHeight, 
									m_fAttachementHeight+fAccessoryHalfHeight, 
									GirtAttachementDistance, 
									oSurfaceForbiddenZone, 
									0f, 
									fSurfaceHeight, 
									out oSnapResult ) == true ) 
		{
			a_fSnapMovement			= oSnapResult.snapMovement;

			return true;
		}

		return false;
	}

	private bool SnapOnGirt( 	out SnapResult 	a_rSnapResult_Bottom, 
								out SnapResult	a_rSnapResult_Top, 
								out float 		a_fSnapMovement )
	{
		a_fSnapMovement				= 0f;

		BuildingSurface		rSurface				= surfaceDragger.Surface;
		BuildingSurfaceBay	rBay					= bayDaggingInfos.Bay;

		float				fAccessoryHeight		= accessoryDraggingController.Accessory.size.Height;
		float				fSurfaceHeight			= rSurface.Polygon.polygon2D.ComputeHeight();
		
		float				fAccessoryHalfHeight	= fAccessoryHeight * 0.5f;


		List<SnapAnchor>	oGirtsAnchors			= WallFrames.Instance.GetGirtsAnchors( rSurface, rBay );
		
		SnapResult			oSnapResult;

		if( SnapUtility.SnapRange( m_fAttachementHeight-fAccessoryHalfHeight, 
									m_fAttachementHeight+fAccessoryHalfHeight, 
									GirtAttachementDistance, 
									oGirtsAnchors, 
									0f, 
									fSurfaceHeight, 
									out oSnapResult, 
									out a_rSnapResult_Bottom, 
									out a_rSnapResult_Top ) == true ) 
		{
			a_fSnapMovement			= oSnapResult.snapMovement;

			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Only a side whose result snapped on an anchor is added; anchorIndex picks the girt within
	/// the current surface and bay.
	/// </summary>
	private void AddGirtAsAttachableIfCloseEnough( SnapResult a_rSnapResult )
	{
		if( a_rSnapResult.SnappedOnAnchor == true ) 
		{
			BuildingSurfaceBay	rBay				= bayDaggingInfos.Bay;
			BuildingSurface		rSurface			= surfaceDragger.Surface;

			Girt				rGirt				= WallFrames.Instance.GetGirt( rSurface, rBay, a_rSnapResult.anchorIndex );

			GirtAttachementInfos	oGirtAttachementInfos		= new GirtAttachementInfos();
			
			oGirtAttachementInfos.Girt					= rGirt;
			// A side snapped at the range maximum attaches Forward; any other snap type attaches
			// Backward.
			oGirtAttachementInfos.GirtAttachement		= ( a_rSnapResult.snapType == ESnapType.SnapRangeMax ? EGirtAttachment.Forward : EGirtAttachment.Backward );

			m_oGirtAttachementInfosList.Add( oGirtAttachementInfos );
		}
	}

	#endregion

}
