/*
 * Holds the index of the selected side-wall bay as a single scene-wide instance, clamping every
 * assignment to the current bay count and raising onBluePrintSideBaySelect only when the stored
 * index actually changes.
 */
using System;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/UI/BluePrints/BluePrintSideWallBaySelector")]
public class BluePrintSideWallBaySelector : MonoBehaviour {
	public static Action<int>	onBluePrintSideBaySelect;

	private int					m_iSelectedSideWallBayIndex;

	private static BluePrintSideWallBaySelector	ms_oInstance;

	// GETTERS / SETTERS =============================================================
	public int SelectedSideWallBayIndex {
		get { 
			// Reading sends the value back through the setter, so an index left out of range after
			// the bay count shrank is clamped and announced on the next read.
			SelectedSideWallBayIndex = m_iSelectedSideWallBayIndex; // Hack for Inspector
			return m_iSelectedSideWallBayIndex; 
		}
		set {
			int iBayIndex							= EnsureSelectedIndexIsValid(value);
			if (m_iSelectedSideWallBayIndex != iBayIndex) {
				m_iSelectedSideWallBayIndex			= iBayIndex;

				if (onBluePrintSideBaySelect != null) {
					onBluePrintSideBaySelect(m_iSelectedSideWallBayIndex); 
				}
			}
		}
	}
	public static BluePrintSideWallBaySelector Instance {
		get { return ms_oInstance; }
	}
	// LIFECYCLE =====================================================================
	void Awake () {
		// The first instance to wake becomes Instance, and any later one destroys its own
		// GameObject.
		if (ms_oInstance == null) {
			ms_oInstance								= this;
		}
		else {
			Debug.LogWarning("A singleton can only be instantiated once!");
			Destroy(gameObject);
			return;
		}
	}
	// METHODS =======================================================================
	private int EnsureSelectedIndexIsValid(int a_iIndex) {
		// Clamps into 0 to count minus one, so with 4 bays 7 becomes 3 and -1 becomes 0.
		return Mathf.Clamp(a_iIndex, 0, BuildingShapeAndDimensions.Instance.SideWallBayCount - 1);
	}
}
