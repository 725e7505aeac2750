/*
 * A toggle button for duplicate mode, in which each press flips DuplicateMode.Instance.Active. The
 * vertex color follows the mode's onActive event, and Awake sets it once so it matches the state
 * at startup. Awake reads DuplicateMode.Instance, so that singleton must already be registered.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DuplicateMode/ActivateDuplicateModeButton")]
public class ActivateDuplicateModeButton : MonoBehaviour {
	public gkButton button;
	public gkVertexColor vertexColor;
	public Color activeColor = Color.blue;
	public Color inactiveColor = Color.cyan;
	
	
	void Awake() {
		button.onDown += this.OnDown;
		DuplicateMode.Instance.onActive += this.OnDuplicateModeActive;
		
		UpdateActiveRender( DuplicateMode.Instance.Active );
	}
	
	void OnDestroy() {
		button.onDown -= this.OnDown;
		DuplicateMode.Instance.onActive -= this.OnDuplicateModeActive;
	}
	
	
	private void OnDuplicateModeActive( bool a_bActive ) {
		UpdateActiveRender( a_bActive );
	}
	
	private void OnDown() {
		ToggleActive();
	}
	
	
	private void ToggleActive() {
		DuplicateMode oDuplicateMode = DuplicateMode.Instance;
		// Turning duplicate mode on also turns delete mode off through the DuplicateMode setter.
		oDuplicateMode.Active = !oDuplicateMode.Active;
	}
	
	private void UpdateActiveRender( bool a_bActive ) {
		if( a_bActive )
			SetColor( activeColor );
		else
			SetColor( inactiveColor );
	}
	
	private void SetColor( Color a_oColor ) {
		vertexColor.VertexColor = a_oColor;
	}
}
