/*
 * Keeps its GameObject active only during surface mode. It starts hidden in Awake whatever the
 * current mode, then is shown on ModeManager's surface-mode begin and hidden on surface-mode end.
 * Both subscriptions are removed in OnDestroy.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/SurfaceInspector/SurfaceAccessoryTools/SurfaceAccessoryTools")]
public class SurfaceAccessoryTools : MonoBehaviour {
	void Awake() {
		Active( false );
		
		ModeManager.onSurfaceModeBegin += this.OnSurfaceModeBegin;
		ModeManager.onSurfaceModeEnd   += this.OnSurfaceModeEnd;
	}
	
	void OnDestroy() {
		ModeManager.onSurfaceModeBegin -= this.OnSurfaceModeBegin;
		ModeManager.onSurfaceModeEnd   -= this.OnSurfaceModeEnd;
	}
	
	
	private void OnSurfaceModeBegin() {
		Active( true );
	}
	
	private void OnSurfaceModeEnd() {
		Active( false );
	}
	
	private void Active( bool a_bActive ) {
		gameObject.SetActive( a_bActive );
	}
}
