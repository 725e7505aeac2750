/*
 * Computes an accessory's horizontal attachment position within its bay, in the bay's local x. It
 * converts the accessory's world position into bay space. It then tries snapping to the bay centre
 * (skipped when forced) and snapping the accessory's padded width onto studs and forbidden zones,
 * and applies whichever snap moves less. Nothing is recomputed while the accessory is off a
 * surface, so the previous results remain.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingInfos/StudDraggingInfos")]
public class StudDraggingInfos : DraggingInfos
{

	#region Public Members

	public BayDraggingInfos					bayDraggingInfos;

	public InterGirtsAreaDraggingInfos		interGirtsAreaDraggingInfos;
	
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

	/// <summary>
	/// True only when the centre snap won and HasBeenSnapped was called after the last update.
	/// </summary>
	public bool				SnappedOnCenter				{ get { return m_bSnappedOnCenter && m_bHasBeenSnapped; } }

	public float			AttachementAbscisse			{ get { return m_fAttachementAbscisse; } }

	public void				HasBeenSnapped()			{ m_bHasBeenSnapped = true; }
	
	#endregion

	#region Lifecycle

	// Update the infos.
	protected override void OnUpdateInfos( bool a_bForced )
	{
		if( surfaceDragger.IsOnSurface == false ) 
		{
			return;
		}

		// The flags are reset on each update, then the abscissa is recomputed from the current
		// position.
		m_bMustBeSnapped				= false;
		m_bHasBeenSnapped				= false;
		m_bSnappedOnCenter				= false;
		
		BuildingSurfaceBay	rBay					= bayDraggingInfos.Bay;
		
		m_fAttachementAbscisse			= rBay.transform.InverseTransformPoint( accessoryDraggingController.Accessory.transform.position ).x;
		
		bool				bSnapOnCenter;
		float				fCenterSnapMovement		= 0f;

		bSnapOnCenter		= false;
		if( !a_bForced ) 
		{
			bSnapOnCenter		= SnapOnCenter( out fCenterSnapMovement );
		}

		SnapResult			oSnapResult_Left;
		SnapResult			oSnapResult_Right;
		float				fStudsSnapMovement		= 0f;
		bool				bSnapOnStuds			= SnapOnStud( out oSnapResult_Left, 
																	out oSnapResult_Right, 
																	out fStudsSnapMovement );

		if( bSnapOnCenter == true || bSnapOnStuds == true ) 
		{
			m_bMustBeSnapped			= true;

			float		fSnapMovement		= 0f;

			if( bSnapOnCenter == true && bSnapOnStuds == true ) 
			{
				// The comparison is strict, so on equal distances the stud snap wins and
				// SnappedOnCenter stays false; e.g. a centre shift of -0.02 against a stud shift
				// of 0.01 picks the studs.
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
			
			m_fAttachementAbscisse		+= fSnapMovement;
		}
	}
	
	private bool SnapOnCenter( out float a_fSnapMovement )
	{
		a_fSnapMovement				= 0f;

		BuildingSurfaceBay		rBay			= bayDraggingInfos.Bay;

		// The centre is half the bay length in the bay's local x, e.g. a bay length of 4 gives 2.
		float					fCenterPosition	= rBay.bayLength * 0.5f;
		
		float					fSnappedPosition;
		
		if( SnapUtility.Snap( m_fAttachementAbscisse, StudAttachementDistance, fCenterPosition, out fSnappedPosition ) == true ) 
		{
			a_fSnapMovement			= fSnappedPosition - m_fAttachementAbscisse;

			return true;
		}

		return false;
	}

	private bool SnapOnStud( out SnapResult a_rSnapResult_Left, out SnapResult a_rSnapResult_Right, out float a_fSnapMovement )
	{
		a_fSnapMovement				= 0f;

		BuildingSurfaceBay		rBay					= bayDraggingInfos.Bay;

		float				fBayWidth				= rBay.bayLength;
		// The width is padded by the forbidden-zone thickness on each side, e.g. width 1 with
		// thickness 0.05 gives 1.1 and a half width of 0.55.
		float				fAccessoryWidth			= accessoryDraggingController.Accessory.size.Width + Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness * 2f;
		
		float				fAccessoryHalfWidth		= fAccessoryWidth * 0.5f;

		float				fColumnHalfWidth		= Parameters_Columns.Instance.ColumnHalfWidth;


		List<SnapAnchor>	oStudsAnchors			= interGirtsAreaDraggingInfos.InterGirtsArea.Studs.Anchors;
		
		float				fForbiddenZoneOffset	= 0f;

		// Ridge-pole accessories get no offset on the forbidden-zone anchors; all others get one
		// forbidden-zone thickness.
		if( !accessoryDraggingController.Accessory.IsARidgePoleAccessory ) 
		{
			fForbiddenZoneOffset = Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness;
		}

		List<SnapAnchor>	oForbiddenZoneAnchors	= WallFrames.Instance.GetSurfaceForbiddenZones( interGirtsAreaDraggingInfos.surfaceDragger.Surface ).GetHorizontalAnchors( bayDraggingInfos.accessoryDraggingController.Accessory, bayDraggingInfos.Bay, fForbiddenZoneOffset );

		// The current inter-girt area's stud anchors are appended to the forbidden-zone anchors,
		// so one SnapRange call considers both.
		oForbiddenZoneAnchors.AddRange( oStudsAnchors );
		
		SnapResult			oSnapResult;

		// The snapped range is bounded one column half width in from each end of the bay.
		if( SnapUtility.SnapRange( m_fAttachementAbscisse-fAccessoryHalfWidth, 
									m_fAttachementAbscisse+fAccessoryHalfWidth, 
									StudAttachementDistance, 
									oForbiddenZoneAnchors, 
									fColumnHalfWidth, 
									fBayWidth - fColumnHalfWidth, 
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
