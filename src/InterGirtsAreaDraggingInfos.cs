/*
 * Finds the inter-girt area of the current bay that contains the accessory's local height, taking
 * the first match in list order. If no area contains it, the last area in the list is used
 * instead; if the bay has no areas object, the result stays null.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingInfos/InterGirtsAreaDraggingInfos")]
public class InterGirtsAreaDraggingInfos : DraggingInfos
{

	#region Public Members
	
	public BayDraggingInfos					bayDraggingInfo;

	#endregion

	#region Private Properties

	private InterGirtsArea 					m_rInterGirtArea								= null;
	
	#endregion

	#region Public Properties

	public InterGirtsArea					InterGirtsArea			{ get { return m_rInterGirtArea; } }

	#endregion

	#region LifeCycle

	// Update the infos.
	protected override void OnUpdateInfos( bool a_bForced )
	{
		// Cleared first, so a bay without an areas object reports null rather than the previous
		// area.
		m_rInterGirtArea			= null;

		BuildingSurfaceBay			rBay				= bayDraggingInfo.Bay;
		InterGirtsAreas				rInterGirtsAreas	= WallFrames.Instance.GetInterGirtsAreas( surfaceDragger.Surface, rBay );
		
		if( rInterGirtsAreas != null ) 
		{
			List<InterGirtsArea>		oInterGirtsAreas	= rInterGirtsAreas.InterGirtsAreaList;
			
			float						fAccessoryHeight	= accessoryDraggingController.Accessory.transform.localPosition.y;
			
			foreach( InterGirtsArea rArea in oInterGirtsAreas ) 
			{
				if( gkSegment1DUtility.SegmentContainsPoint_MinMax( rArea.Bottom, rArea.Top, fAccessoryHeight ) == true ) 
				{
					m_rInterGirtArea		= rArea;

					break;
				}
			}

			if( m_rInterGirtArea == null ) 
			{
				m_rInterGirtArea		= oInterGirtsAreas[ oInterGirtsAreas.Count - 1 ];
			}
		}
	}

	#endregion

}
