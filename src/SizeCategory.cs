using UnityEngine;

/// <summary>
/// The size category of building the user chose. Its name is written as the building's type in the
/// pricing document.
/// </summary>
public class SizeCategory : MonoBehaviour {
  /// <summary>
  /// Member names are written as the building's type via ToString, so renaming a member changes
  /// the pricing document.
  /// </summary>
  public enum ESizeCategory {
    Small,
    Medium,
    Large
  }

  private static SizeCategory ms_oInstance;

  public ESizeCategory selectedSizeCategory = ESizeCategory.Small;

  public static SizeCategory Instance { get { return ms_oInstance; } }

  public ESizeCategory SelectedSizeCategory { get { return selectedSizeCategory; } }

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
