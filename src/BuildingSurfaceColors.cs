using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The colour references of the cladding, by index: the pricing document reads index 0 for the
/// roofs and index 2 for the walls.
/// </summary>
public class BuildingSurfaceColors : MonoBehaviour {
  private static BuildingSurfaceColors ms_oInstance;

  public List<string> colorReferences = new List<string>() { "A01", "A02", "A03" };

  public static BuildingSurfaceColors Instance { get { return ms_oInstance; } }

  /// <summary>
  /// False, with an empty reference, for an index outside the list or an empty entry.
  /// </summary>
  public bool TryGetColorReference(int a_iColorIndex, out string a_oColorReference) {
    a_oColorReference = string.Empty;
    if (a_iColorIndex < 0 || a_iColorIndex >= colorReferences.Count || string.IsNullOrEmpty(colorReferences[a_iColorIndex])) {
      return false;
    }
    a_oColorReference = colorReferences[a_iColorIndex];
    return true;
  }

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
