using UnityEngine;

/// <summary>
/// A part of an accessory that its Accessory initializes once, after every plugin is plugged.
/// </summary>
public abstract class AccessoryComponent : MonoBehaviour {
  private bool m_bInitialized = false;

  public void InitializeAccessoryComponent() {
    if (m_bInitialized == false) {
      m_bInitialized = true;
      OnInitializeAccessoryComponent();
    }
  }

  protected virtual void OnInitializeAccessoryComponent() {
  }
}
