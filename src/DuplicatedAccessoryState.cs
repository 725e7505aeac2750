/*
 * Marks an accessory as either an original or a copy. CreateDuplicate clones this component's
 * GameObject, flags the clone as not first-order, copies the name so the clone keeps it instead of
 * Unity's "(Clone)" suffix, and returns the clone's accessory.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/DuplicateMode/DuplicatedAccessoryState")]
public class DuplicatedAccessoryState : MonoBehaviour {
	public Accessory accessory;
	
	
	// Properties :
	
	private bool m_bFirstOrderDuplicate = true;
	public bool FirstOrderDuplicate { get { return m_bFirstOrderDuplicate; } }
	
	
	// Public methods :
	
	public Accessory CreateDuplicate() {
		DuplicatedAccessoryState oDupicatedAccessoryState = Instantiate( this ) as DuplicatedAccessoryState;
		// Only clones get false; an instance that was never made by CreateDuplicate keeps the
		// default true.
		oDupicatedAccessoryState.m_bFirstOrderDuplicate = false;
		oDupicatedAccessoryState.name = name;
		return oDupicatedAccessoryState.accessory;
	}
	
	
	void Awake() {}
}
