/*
 * A scene singleton holding whether delete mode is on. Turning it on switches DuplicateMode off,
 * so the two modes are never on together, and each real change raises onActive. Delete hands the
 * accessory to AccessoryFactory.DestroyAccessory with true.
 */
using UnityEngine;
using System;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DeleteMode/DeleteMode")]
public class DeleteMode : MonoBehaviour {
	// Events :
	
	public Action< bool > onActive;
	
	
	// Properties :
	
	private bool m_bActive = false;
	public bool Active {
		get { return m_bActive; }
		set {
			// The change check stops repeat events and ends the mutual calls between the two mode
			// setters after one step.
			if( m_bActive != value ) {
				m_bActive = value;
				
				if( m_bActive )
					DuplicateMode.Instance.Active = false;
				onActive( m_bActive );
			}
		}
	}
	
	
	// Public methods :
	
	public void Delete( Accessory a_rAccessoryToDelete ) {
		AccessoryFactory.Instance.DestroyAccessory( a_rAccessoryToDelete, true );
	}
	
	
	#region Singleton
	private static DeleteMode ms_oInstance;
	public static DeleteMode Instance { get { return ms_oInstance; } }
	
	
	void Awake () {
		// A second instance logs a warning and destroys its whole GameObject, while the first
		// stays in Instance.
		if( ms_oInstance == null ) {
			ms_oInstance = this;
		} else {
			Debug.LogWarning( "A singleton can only be instantiated once!" );
			Destroy( gameObject );
			return ;
		}
	}
	#endregion
}
