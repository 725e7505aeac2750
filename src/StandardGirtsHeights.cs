using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The heights, in metres from the bottom of a surface, at which the girts of each surface type
/// stand. A girt's top lies at its height, so an accessory whose bottom is snapped onto a standard
/// height sits on that girt. Each list is kept in increasing order.
/// </summary>
public class StandardGirtsHeights : MonoBehaviour {
  private static StandardGirtsHeights ms_oInstance;

  public List<float> endWallGirtsHeights = new List<float>() { 1.2f, 2.4f, 3.6f, 4.8f, 6.0f, 7.2f, 8.4f, 9.6f };
  public List<float> sideWallGirtsHeights = new List<float>() { 1.2f, 2.4f, 3.6f, 4.8f, 6.0f, 7.2f };
  public List<float> roofGirtsHeights = new List<float>() { 1.5f, 3.0f, 4.5f, 6.0f, 7.5f, 9.0f, 10.5f, 12.0f };

  public static StandardGirtsHeights Instance { get { return ms_oInstance; } }

  /// <summary>
  /// Returns the inspector list itself, so it must be read, not changed. An unknown surface type
  /// gives an empty list.
  /// </summary>
  public List<float> GetStandardGirtsHeights(ESurfaceType a_eSurfaceType) {
    switch (a_eSurfaceType) {
      case ESurfaceType.EndWall:
        return endWallGirtsHeights;
      case ESurfaceType.SideWall:
        return sideWallGirtsHeights;
      case ESurfaceType.Roof:
        return roofGirtsHeights;
      default:
        return new List<float>();
    }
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
