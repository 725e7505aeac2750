/*
 * A button that is visible only while duplicate mode is on. Pressing it asks DuplicateMode to copy
 * the accessory last touched in the edited surface's touch zone.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DuplicateMode/DuplicateAccessoryButton")]
public class DuplicateAccessoryButton : MonoBehaviour {
	public gkButton button;
	public TouchZone_EditedSurfaceAccessories editedSurfaceAccessories;
	
	
	void Awake() {
		button.onDown += this.OnDown;
		 DuplicateMode.Instance.onActive   += this.OnActiveDuplicateMode;
		
		OnActiveDuplicateMode( DuplicateMode.Instance.Active );
	}
	
	void OnDestroy() {
		button.onDown -= this.OnDown;
		 DuplicateMode.Instance.onActive   -= this.OnActiveDuplicateMode;
	}
	
	
	private void OnActiveDuplicateMode( bool a_bActive ) {
		gameObject.SetActive( a_bActive );
	}
	
	private void OnDown() {
		TryToDuplicate();
	}
	
	
	private void TryToDuplicate() {
		Accessory oLastTouchedAccessory = editedSurfaceAccessories.LastTouchedAccessory;
		DuplicateMode oDuplicateMode = DuplicateMode.Instance;
		// Duplicate runs only while the mode is on, with the last touched accessory passed exactly
		// as the touch zone returns it.
		if( oDuplicateMode.Active )
			oDuplicateMode.Duplicate( oLastTouchedAccessory );
	}
}
