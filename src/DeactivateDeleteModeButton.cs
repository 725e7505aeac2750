/*
 * A button that is visible only while delete mode is on. Pressing it turns delete mode off, and
 * through onActive that hides the button itself. Awake applies the current state at once.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DeleteMode/DeactivateDeleteModeButton")]
public class DeactivateDeleteModeButton : MonoBehaviour {
	public gkButton button;
	
	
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
		DeactivateDeleteMode();
	}
	
	
	private void DeactivateDeleteMode() {
		DeleteMode.Instance.Active = false;
	}
}
