/*
 * Shows the accessory icon row only during surface mode and keeps it centered on this anchor. The
 * anchor follows ModeManager's surface-mode begin and end events and rebuilds the row whenever the
 * tab opens in surface mode. All three subscriptions are removed in OnDestroy.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/SurfaceInspector/Construct/AccessoryIconsGroupsAnchor")]
public class AccessoryIconsGroupsAnchor : MonoBehaviour {
	public AccessoryIconsGroups accessoryIconsGroups;
	public TabContent tabContent;
	
	
	void Awake() {
		if( ModeManager.Instance.Mode == EMode.Surface )
			Active( true );
		else
			Active( false );
		
		ModeManager.onSurfaceModeBegin += this.OnSurfaceModeBegin;
		ModeManager.onSurfaceModeEnd   += this.OnSurfaceModeEnd;
		tabContent.onOpenTab += this.OnOpenTab;
	}
	
	void OnDestroy() {
		ModeManager.onSurfaceModeBegin -= this.OnSurfaceModeBegin;
		ModeManager.onSurfaceModeEnd   -= this.OnSurfaceModeEnd;
		tabContent.onOpenTab -= this.OnOpenTab;
	}
	
	
	private void OnSurfaceModeBegin() {
		Active( true );
	}
	
	private void OnSurfaceModeEnd() {
		Active( false );
	}
	
	private void Initialize() {
		accessoryIconsGroups.Initialize();
		
		// Make the anchor on the center :
		Vector3 f3LocalPosition = accessoryIconsGroups.transform.localPosition;
		// Shifting left by half the row width puts the row's midpoint on the anchor; a 0.82 row
		// goes to x = -0.41.
		f3LocalPosition.x = -accessoryIconsGroups.GroupsSize * 0.5f;
		accessoryIconsGroups.transform.localPosition = f3LocalPosition;
	}
	
	private void Active( bool a_bActive ) {
		// The row is rebuilt and centered before the object is shown, so it never appears with
		// stale icons.
		if( a_bActive )
			Initialize();
		gameObject.SetActive( a_bActive );
	}
	
	private void OnOpenTab() {
		if( ModeManager.Instance.Mode == EMode.Surface )
			Initialize();
	}
}
