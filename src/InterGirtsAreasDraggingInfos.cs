/*
 * Collects inter-girt areas across every bay of the current surface into three lists, all rebuilt
 * on each update. BaysInterGirtsAreaList holds every area of the bays listed in
 * baysDraggingInfos.Bays. HorizontalInterGirtsAreaList holds areas from any bay whose height range
 * meets the accessory's range. InterGirtsAreaList holds the areas that meet both conditions.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingInfos/InterGirtsAreasDraggingInfos")]
public class InterGirtsAreasDraggingInfos : DraggingInfos
{

	#region Public Members

	public BaysDraggingInfos				baysDraggingInfos;

	public EInterGirtsAreasSelectionMode	interGirtsAreasSelectionMode;

	/// <summary>
	/// Slack passed to each area-versus-accessory segment intersection test.
	/// </summary>
	public float							tolerance						= 0.01f;

	#endregion

	#region Private Members

	private List<InterGirtsArea>			m_oInterGirtsAreas							= new List<InterGirtsArea>();

	private List<InterGirtsArea>			m_oBayInterGirtsAreas						= new List<InterGirtsArea>();

	private List<InterGirtsArea>			m_oHorizontalInterGirtsAreas				= new List<InterGirtsArea>();
	
	#endregion

	#region Public Properties

	public List<InterGirtsArea>				InterGirtsAreaList							{ get { return m_oInterGirtsAreas; } }

	public List<InterGirtsArea>				BaysInterGirtsAreaList						{ get { return m_oBayInterGirtsAreas; } }

	public List<InterGirtsArea>				HorizontalInterGirtsAreaList				{ get { return m_oHorizontalInterGirtsAreas; } }

	#endregion

	#region LifeCycle

	// Update the infos.
	protected override void OnUpdateInfos( bool a_bForced )
	{
		Accessory			rAccessory				= accessoryDraggingController.Accessory;

		m_oInterGirtsAreas.Clear();
		m_oBayInterGirtsAreas.Clear();
		m_oHorizontalInterGirtsAreas.Clear();

		List<BuildingSurfaceBay>		oBayList			= surfaceDragger.Surface.Bays.BayList;
		foreach( BuildingSurfaceBay rBay in oBayList ) 
		{
			// Bay membership is decided once per bay and then applies to all of that bay's areas.
			bool						bIsBayIntersected	= baysDraggingInfos.Bays.Contains( rBay );
			
			// A bay with no inter-girt areas adds none.
			InterGirtsAreas				rInterGirtsAreas	= WallFrames.Instance.GetInterGirtsAreas( surfaceDragger.Surface, rBay );
			List<InterGirtsArea>		oInterGirtsAreas	= rInterGirtsAreas != null ? rInterGirtsAreas.InterGirtsAreaList : new List<InterGirtsArea>();
			
			float						fAccessorySegmentMin	= 0f;
			float						fAccessorySegmentMax	= 0f;

			float						fAccessoryCenter		= rAccessory.transform.localPosition.y;

			// All passes the accessory's centre and height to SegmentCenterToMinMax to get its
			// vertical extent; Horizontal uses a zero-length range at the centre; any other mode
			// keeps the 0 to 0 range.
			switch( interGirtsAreasSelectionMode ) 
			{
			case EInterGirtsAreasSelectionMode.All:
				gkSegment1DUtility.SegmentCenterToMinMax( fAccessoryCenter, rAccessory.size.Height, out fAccessorySegmentMin, out fAccessorySegmentMax );
				break;
				
			case EInterGirtsAreasSelectionMode.Horizontal:
				fAccessorySegmentMin		= fAccessoryCenter;
				fAccessorySegmentMax		= fAccessorySegmentMin;
				break;
			}
			
			// for each inter girts area
			foreach( InterGirtsArea rArea in oInterGirtsAreas ) 
			{
				// Every area of an intersected bay is listed here, whether or not it meets the
				// accessory's range.
				if( bIsBayIntersected == true ) 
				{
					m_oBayInterGirtsAreas.Add( rArea );
				}

				if( gkSegment1DUtility.SegmentIntersectsSegment_MinMax( rArea.Bottom, rArea.Top, fAccessorySegmentMin, fAccessorySegmentMax, tolerance ) == true ) 
				{
					if( bIsBayIntersected == true ) 
					{
						m_oInterGirtsAreas.Add( rArea );
					}

					m_oHorizontalInterGirtsAreas.Add( rArea );
				}
			}
		}
	}

	#endregion

}
