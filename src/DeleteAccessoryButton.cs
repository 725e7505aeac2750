/*
 * A button that is visible only while delete mode is on. Pressing it asks DeleteMode to delete the
 * accessory last touched in the edited surface's touch zone.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DeleteMode/DeleteAccessoryButton")]
public class DeleteAccessoryButton : MonoBehaviour {
	public gkButton button;
	public TouchZone_EditedSurfaceAccessories editedSurfaceAccessories;
	
	
	void Awake() {
		button.onDown += this.OnDown;
		DeleteMode.Instance.onActive += this.OnActiveDeleteMode;
		
		OnActiveDeleteMode( DeleteMode.Instance.Active );
	}
	
	void OnDestroy() {
		button.onDown -= this.OnDown;
		DeleteMode.Instance.onActive -= this.OnActiveDeleteMode;
	}
	
	
	private void OnActiveDeleteMode( bool a_bActive ) {
		gameObject.SetActive( a_bActive );
	}
	
	private void OnDown() {
		TryToDelete();
	}
	
	
	private void TryToDelete() {
		Accessory oLastTouchedAccessory = editedSurfaceAccessories.LastTouchedAccessory;
		DeleteMode oDeleteMode = DeleteMode.Instance;
		// Delete is called only while the mode is on, and the last touched accessory is passed
		// exactly as the touch zone returns it.
		if( oDeleteMode.Active )
			oDeleteMode.Delete( oLastTouchedAccessory );
	}
}
