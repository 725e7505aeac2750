/*
 * A toggle button for delete mode, in which each press flips DeleteMode.Instance.Active. The
 * button's vertex color follows the mode's onActive event, and Awake applies it once so the color
 * matches the current state. Awake reads DeleteMode.Instance, so that singleton must already be
 * registered.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DeleteMode/ActivateDeleteModeButton")]
public class ActivateDeleteModeButton : MonoBehaviour {
	public gkButton button;
	public gkVertexColor vertexColor;
	public Color activeColor = Color.blue;
	public Color inactiveColor = Color.cyan;
	
	
	void Awake() {
		button.onDown += this.OnDown;
		DeleteMode.Instance.onActive += this.OnDeleteModeActive;
		
		UpdateActiveRender( DeleteMode.Instance.Active );
	}
	
	void OnDestroy() {
		button.onDown -= this.OnDown;
		DeleteMode.Instance.onActive -= this.OnDeleteModeActive;
	}
	
	
	private void OnDeleteModeActive( bool a_bActive ) {
		UpdateActiveRender( a_bActive );
	}
	
	private void OnDown() {
		ToggleActive();
	}
	
	
	private void ToggleActive() {
		DeleteMode oDeleteMode = DeleteMode.Instance;
		// The setter raises onActive only on a real change, and that event recolors this button
		// through OnDeleteModeActive.
		oDeleteMode.Active = !oDeleteMode.Active;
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
