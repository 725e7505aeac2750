/*
 * A scene singleton holding whether duplicate mode is on. Turning it on switches DeleteMode off,
 * so the two modes are never on together, and each real change raises onActive. Duplicate asks
 * AccessoryFactory for a copy and starts dragging it at once.
 */
using UnityEngine;
using System;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DuplicateMode/DuplicateMode")]
public class DuplicateMode : MonoBehaviour {
	// Events :
	
	public Action< bool > onActive;
	
	
	// Properties :
	
	private bool m_bActive = false;
	public bool Active {
		get { return m_bActive; }
		set {
			// Only a real change goes further, which ends the mutual calls between the two mode
			// setters after one step.
			if( m_bActive != value ) {
				m_bActive = value;
				
				if( m_bActive )
					DeleteMode.Instance.Active = false;
				
				onActive( m_bActive );
			}
		}
	}
	
	
	// Public methods :
	
	public void Duplicate( Accessory a_rAccessoryToDuplicate ) {
		Accessory oDuplicatedAccessory = AccessoryFactory.Instance.DuplicateAccessory( a_rAccessoryToDuplicate );
		// The copy enters the dragging state right away, so the user moves it straight from the
		// press.
		oDuplicatedAccessory.draggableObject.draggingHandle.ForceDraggingStart();
	}
	
	
	#region Singleton
	private static DuplicateMode ms_oInstance;
	public static DuplicateMode Instance { get { return ms_oInstance; } }
	
	
	void Awake () {
		// A later instance logs a warning and destroys its GameObject, while the first one stays
		// registered.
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
