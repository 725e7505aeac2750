/*
 * Holds the window-row settings, a minimum window count and spacing, as a single scene instance; a
 * second instance logs a warning and destroys its GameObject.
 */
using UnityEngine;

public class Parameters_WindowRow : MonoBehaviour {
  private static Parameters_WindowRow ms_oInstance;

  public int minimumWindowCount = 2;
  public float minimumWindowSpacing = 0.1f;

  public static Parameters_WindowRow Instance { get { return ms_oInstance; } }

  private void Awake() {
    if (ms_oInstance == null) {
      ms_oInstance = this;
    } else {
      Debug.LogWarning("A singleton can only be instantiated once!");
      Destroy(gameObject);
      return;
    }
  }
}
