/*
 * Builds a horizontal row of accessory icon groups for the surface being edited. Initialize
 * removes the previous row, picks the wall or roof group list from the edited surface's type, and
 * clones the hidden template once per group. Clones that come out empty are destroyed. The rest
 * are laid left to right with a fixed gap, and GroupsSize adds up the row's total width so a
 * caller can center it.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/SurfaceInspector/Construct/AccessoryIconsGroups")]
public class AccessoryIconsGroups : MonoBehaviour {
	public AccessoryIconsGroup iconsGroupModel;
	public float spaceBetweenIconGroups = 0.02f;
	
	public List<AccessoryGroup> wallAccessoryGroups;
	public List<AccessoryGroup> roofAccessoryGroups;
	
	private List<AccessoryIconsGroup> m_oAccessoryIconsGroups = new List< AccessoryIconsGroup >();
	private float m_fGroupsSize = 0;
	public float GroupsSize { get { return m_fGroupsSize; } }
	
	
	/// <summary>
	/// Surface types other than end wall, side wall or roof leave the row empty, with GroupsSize at
	/// 0.
	/// </summary>
	public void Initialize() {
		Clear();
		switch( ModeManager.Instance.EditedSurface.surfaceType ) {
		case ESurfaceType.EndWall:
		case ESurfaceType.SideWall:   CreateIconsGroups( wallAccessoryGroups );   break;
		case ESurfaceType.Roof:       CreateIconsGroups( roofAccessoryGroups );   break;
		}
	}
	
	void Awake() {
		// The template stays hidden so that only its clones are ever shown; CreateIconGroup
		// reactivates each clone.
		iconsGroupModel.gameObject.SetActive( false );
	}
	
	private void Clear() {
		m_fGroupsSize = 0;
		foreach( AccessoryIconsGroup oIconsGroup in m_oAccessoryIconsGroups ) {
			oIconsGroup.Clear();
			Destroy( oIconsGroup.gameObject );
		}
		m_oAccessoryIconsGroups.Clear();
	}
	
	private void CreateIconsGroups( List<AccessoryGroup> a_rGroups ) {
		Vector3 f3PositionOffset = new Vector3( 0, 0, 0 );
		
		int iNbCreatedGroups = 0;
		foreach( AccessoryGroup oGroup in a_rGroups ) {
			AccessoryIconsGroup oIconsGroup = CreateIconGroup();
			oIconsGroup.Initialize( oGroup );
			if( oIconsGroup.IsEmpty ) {
				Destroy( oIconsGroup.gameObject );
				continue ;
			}
			
			m_oAccessoryIconsGroups.Add( oIconsGroup );
			
			oIconsGroup.transform.localPosition = f3PositionOffset;
			// Example: widths 0.3 and 0.5 with a gap of 0.02 put the groups at x 0 and 0.32.
			f3PositionOffset.x += oIconsGroup.GroupSize + spaceBetweenIconGroups;
			
			// For the same two groups, GroupsSize becomes 0.3 + 0.02 + 0.5 = 0.82, because the gap
			// is counted only between groups and never after the last one.
			m_fGroupsSize += oIconsGroup.GroupSize;
			if( iNbCreatedGroups > 0 )
				m_fGroupsSize += spaceBetweenIconGroups;
			iNbCreatedGroups ++;
		}
	}
	
	private AccessoryIconsGroup CreateIconGroup() {
		// The clone is parented here with an identity local transform, so the offsets that
		// CreateIconsGroups sets are relative to this row.
		AccessoryIconsGroup oIconsGroup = Instantiate( iconsGroupModel ) as AccessoryIconsGroup;
		Transform oTransform = oIconsGroup.transform;
		oTransform.parent = transform;
		oTransform.localPosition = new Vector3(0,0,0);
		oTransform.localRotation = Quaternion.identity;
		oTransform.localScale = Vector3.one;
		
		oIconsGroup.gameObject.SetActive( true );
		return oIconsGroup;
	}
}
