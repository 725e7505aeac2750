/*
 * A button that is visible only while duplicate mode is on. Pressing it turns duplicate mode off,
 * and through onActive that hides the button itself. Awake applies the current state right away.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DuplicateMode/DeactivateDuplicateModeButton")]
public class DeactivateDuplicateModeButton : MonoBehaviour {
	public gkButton button;
	
	
	void Awake() {
		button.onDown += this.OnDown;
		DuplicateMode.Instance.onActive += this.OnActiveDuplicateMode;
		
		OnActiveDuplicateMode( DuplicateMode.Instance.Active );
	}
	
	void OnDestroy() {
		button.onDown -= this.OnDown;
		DuplicateMode.Instance.onActive -= this.OnActiveDuplicateMode;
	}
	
	
	private void OnActiveDuplicateMode( bool a_bActive ) {
		gameObject.SetActive( a_bActive );
	}
	
	private void OnDown() {
		DeactivateDuplicateMode();
	}
	
	
	private void DeactivateDuplicateMode() {
		DuplicateMode.Instance.Active = false;
	}
}
