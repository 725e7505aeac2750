/*
 * Computes an accessory's horizontal attachment position across a whole surface, in the surface's
 * local x, using studs from possibly several bays. Bounds come from
 * HandleDraggingConstraint_SnapOnSurfaceStuds.GetWidthBounds, widened by the forbidden-zone
 * thickness. Candidates are the current bay's centre (plus its two edges unless constrainsToBay)
 * and a range snap against the studs of the areas listed by interGirtsAreasDraggingInfos together
 * with forbidden zones. The smaller move wins, and the centre candidate is skipped when the update
 * is forced.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingInfos/SurfaceStudsDraggingInfos")]
public class SurfaceStudsDraggingInfos : DraggingInfos
{

	#region Public Members

	public BayDraggingInfos					bayDraggingInfos;

	public InterGirtsAreasDraggingInfos		interGirtsAreasDraggingInfos;

	/// <summary>
	/// When set, snapping stays inside the current bay and only the bay centre is a centre
	/// candidate; otherwise the whole surface width and the bay edges are used.
	/// </summary>
	public bool 							constrainsToBay;

	#endregion

	#region Private Members
	
	private float 							m_fAttachementAbscisse;
	
	private bool 							m_bMustBeSnapped;
	
	private bool 							m_bHasBeenSnapped;
	
	private bool 							m_bSnappedOnCenter;
	
	#endregion
	
	#region Public Properties
	
	public float			StudAttachementDistance		{ get { return Parameters_Girts.Instance.AttachedGirtThickness; } }
	
	public bool				MustBeSnapped				{ get { return m_bMustBeSnapped; } }
	
	public bool				SnappedOnCenter				{ get { return m_bSnappedOnCenter && m_bHasBeenSnapped; } }
	
	public float			AttachementAbscisse			{ get { return m_fAttachementAbscisse; } }
	
	public void				HasBeenSnapped()			{ m_bHasBeenSnapped = true; }	
	
	#endregion

	#region Lifecycle

	// Update the infos.
	protected override void OnUpdateInfos( bool a_bForced )
	{
		m_bMustBeSnapped				= false;
		m_bHasBeenSnapped				= false;
		m_bSnappedOnCenter				= false;

		// Read in the accessory's local x, so every anchor and bound below is shifted into the
		// same space by adding bay positions.
		m_fAttachementAbscisse			= accessoryDraggingController.Accessory.transform.localPosition.x;

		// Setup snapping extents
		float				fBaseWidthExention	= Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness;

		float				fSurfaceLeft;
		float				fSurfaceRight;

		HandleDraggingConstraint_SnapOnSurfaceStuds.GetWidthBounds( accessoryDraggingController.Accessory, surfaceDragger.Surface, out fSurfaceLeft, out fSurfaceRight );
		
		// Each bound is widened outward by one forbidden-zone thickness, e.g. bounds 0.5 and 6
		// with thickness 0.05 become 0.45 and 6.05.
		fSurfaceLeft			-= fBaseWidthExention;
		fSurfaceRight			+= fBaseWidthExention;

		float				fCenterSnapMovement				= 0f;

		bool				bSnapOnCenter					= false;
		if( !a_bForced ) 
		{
			bSnapOnCenter			= SnapOnCenter( fSurfaceLeft, fSurfaceRight, out fCenterSnapMovement );
		}
		
		SnapResult		oSnapResult_Left;
		SnapResult		oSnapResult_Right;
		float			fStudsSnapMovement				= 0f;
		bool			bSnapOnStuds					= SnapOnStuds( fSurfaceLeft, fSurfaceRight, out oSnapResult_Left, out oSnapResult_Right, out fStudsSnapMovement );
		
		if( bSnapOnCenter == true || bSnapOnStuds == true ) 
		{
			m_bMustBeSnapped			= true;
			
			float		fSnapMovement	= 0f;
			
			if( bSnapOnCenter == true && bSnapOnStuds == true ) 
			{
				// The comparison is strict, so equal distances favour the stud snap.
				if( Mathf.Abs( fCenterSnapMovement ) <  Mathf.Abs( fStudsSnapMovement ) ) 
				{
					fSnapMovement		= fCenterSnapMovement;
					m_bSnappedOnCenter	= true;
				}
				else 
				{
					fSnapMovement		= fStudsSnapMovement;
				}
			}
			else if( bSnapOnCenter ) 
			{
				fSnapMovement		= fCenterSnapMovement;
				m_bSnappedOnCenter	= true;
			}
			else if( bSnapOnStuds ) 
			{
				fSnapMovement		= fStudsSnapMovement;
			}
			
			m_fAttachementAbscisse	+= fSnapMovement;
		}
	}
	
	private bool SnapOnCenter( 	float 	a_fSurfaceLeft, 
								float 	a_fSurfaceRight, 
								out float a_fSnapMovement )
	{
		List<float>	oCenters	= new List<float>();
		
		a_fSnapMovement				= 0f;

		BuildingSurfaceBay		rBay					= bayDraggingInfos.Bay;

		// The bay infos are refreshed on demand when no bay is known yet.
		if( rBay == null ) 
		{
			bayDraggingInfos.UpdateInfos();
			rBay					= bayDraggingInfos.Bay;
		}

		float					fBayPosition			= rBay.transform.localPosition.x;
		float					fBayWidth				= rBay.bayLength;

		// Bay centre in surface x, e.g. a bay at 3 with length 4 gives 5; the edges 3 and 7 are
		// added when not constrained to the bay.
		oCenters.Add( fBayPosition + fBayWidth * 0.5f );

		if( constrainsToBay == false ) 
		{
			oCenters.Add( fBayPosition );
			oCenters.Add( fBayPosition + fBayWidth );
		}

		float					fSurfaceWidth			= surfaceDragger.Surface.Polygon.ComputeLocalWidth();
		
		float				fAccessoryWidth			= accessoryDraggingController.Accessory.size.Width + Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness * 2f;
		
		float				fAccessoryHalfWidth		= fAccessoryWidth * 0.5f;

		float				fForbiddenZoneLeftBound		= Parameters_Columns.Instance.ColumnHalfWidth;
		float				fForbiddenZoneRightBound	= fSurfaceWidth - Parameters_Columns.Instance.ColumnHalfWidth;

		fForbiddenZoneLeftBound		= Mathf.Max( fForbiddenZoneLeftBound, a_fSurfaceLeft );
		fForbiddenZoneRightBound	= Mathf.Min( fForbiddenZoneRightBound, a_fSurfaceRight );

		// The bounds are narrowed by the padded half width so they limit where the accessory's
		// centre may go, e.g. bounds 0.1 to 9.9 with a half width of 0.55 leave 0.65 to 9.35.
		fForbiddenZoneLeftBound		+= fAccessoryHalfWidth;
		fForbiddenZoneRightBound	-= fAccessoryHalfWidth;

		List<float>				oValidCenters			= SnapUtility.GetValidSnapValues( oCenters, fForbiddenZoneLeftBound, fForbiddenZoneRightBound );

		float					fSnappedPosition;
		
		// Snap receives every valid centre at once in ESnapMode.BiDirectionnal, with 0.01 as its
		// last argument; the returned position gives the signed shift.
		if( SnapUtility.Snap( m_fAttachementAbscisse, StudAttachementDistance, oValidCenters, out fSnappedPosition, ESnapMode.BiDirectionnal, 0.01f ) == true ) 
		{
			a_fSnapMovement			= fSnappedPosition - m_fAttachementAbscisse;
			
			return true;
		}

		return false;
	}
	
	private bool SnapOnStuds( 	float 	a_fSurfaceLeft,
								float 	a_fSurfaceRight,
								out SnapResult a_rSnapResult_Left, 
								out SnapResult a_rSnapResult_Right, 
								out float a_fSnapMovement )
	{
		a_fSnapMovement				= 0f;
		
		float				fSurfaceWidth			= surfaceDragger.Surface.Polygon.ComputeLocalWidth();

		float				fForbiddenOffsetThickness	= Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness;
		float				fAccessoryWidth				= accessoryDraggingController.Accessory.size.Width + fForbiddenOffsetThickness * 2f;
		
		float				fAccessoryHalfWidth			= fAccessoryWidth * 0.5f;
		
		float				fColumnHalfWidth			= Parameters_Columns.Instance.ColumnHalfWidth;
		


		List<SnapAnchor>	oStudsAnchors			= new List<SnapAnchor>();
		
		foreach( InterGirtsArea rArea in interGirtsAreasDraggingInfos.InterGirtsAreaList ) 
		{
			BuildingSurfaceBay		rBay		= rArea.Bay;

			float					fBayPosition	= rBay.transform.localPosition.x;

			List<Stud>				oStuds		= rArea.Studs.StudsList;

			foreach( Stud rStud in oStuds ) 
			{
				// Offset is applied to a new SnapAnchor built from the stud's anchor, moving it by
				// the bay's x into surface space.
				SnapAnchor		oClonedAnchor		= new SnapAnchor( rStud.Anchor );

				oClonedAnchor.Offset( fBayPosition );

				oStudsAnchors.Add( oClonedAnchor );
			}
		}

		float				fAccessoryThickness			= 0f;

		if( !accessoryDraggingController.Accessory.IsARidgePoleAccessory ) 
		{
			fAccessoryThickness = fForbiddenOffsetThickness;
		}

		// GetHorizontalAnchors receives 0f and fAccessoryThickness, which is zero for ridge-pole
		// accessories.
		List<SnapAnchor>	oForbiddenZoneAnchors	= WallFrames.Instance.GetSurfaceForbiddenZones( surfaceDragger.Surface ).GetHorizontalAnchors( bayDraggingInfos.accessoryDraggingController.Accessory, 0f, fAccessoryThickness );
		
		oStudsAnchors.AddRange( oForbiddenZoneAnchors );
		
		float				fIntervalLeft;
		float				fIntervalRight;
		
		if( constrainsToBay == true ) 
		{
			// test for surface bay
			// Refreshed on demand, as SnapOnCenter does, since a forced update skips it.
			if( bayDraggingInfos.Bay == null )
				bayDraggingInfos.UpdateInfos();
			BuildingSurfaceBay		rBay			= bayDraggingInfos.Bay;
			
			float					fBayPosition	= rBay.transform.localPosition.x;
			float					fBayWidth		= rBay.bayLength;

			fIntervalLeft			= fBayPosition;
			fIntervalRight			= fBayPosition + fBayWidth;
		} 
		else 
		{
			fIntervalLeft			= 0f;
			fIntervalRight			= fSurfaceWidth;
		}
		
		// The interval is pulled in by a column half width at each end, then clipped to the
		// widened surface bounds, e.g. a bay from 3 to 7 with half width 0.1 gives 3.1 to 6.9.
		fIntervalLeft			+= fColumnHalfWidth;
		fIntervalRight			-= fColumnHalfWidth;

		fIntervalLeft			= Mathf.Max( fIntervalLeft, a_fSurfaceLeft );
		fIntervalRight			= Mathf.Min( fIntervalRight, a_fSurfaceRight );

		SnapResult			oSnapResult;
		
		// The accessory is a range of its padded width centred on the abscissa, snapped against
		// studs and forbidden zones together within the interval.
		if( SnapUtility.SnapRange( m_fAttachementAbscisse-fAccessoryHalfWidth, 
									m_fAttachementAbscisse+fAccessoryHalfWidth, 
									StudAttachementDistance, 
									oStudsAnchors, 
									fIntervalLeft, 
									fIntervalRight, 
									out oSnapResult, 
									out a_rSnapResult_Left, 
									out a_rSnapResult_Right ) == true ) 
		{
			a_fSnapMovement			= oSnapResult.snapMovement;
			
			return true;
		}

		return false;
	}

	#endregion

}
