using UnityEngine;

/// <summary>
/// The zone over the edited surface where the user touches its accessories.
/// </summary>
public class TouchZone_EditedSurfaceAccessories : MonoBehaviour {
  private Accessory m_rLastTouchedAccessory;

  public Accessory LastTouchedAccessory { get { return m_rLastTouchedAccessory; } }

  /// <summary>
  /// Only an accessory on the edited surface counts as touched.
  /// </summary>
  public void Touch(Accessory a_rAccessory) {
    if (a_rAccessory.Surfaces.Contains(ModeManager.Instance.EditedSurface)) {
      m_rLastTouchedAccessory = a_rAccessory;
    }
  }
}
