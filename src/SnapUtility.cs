using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Snapping on one axis. A value snaps onto the nearest target within the distance; a range snaps
/// by one of its ends onto the facing edge of an anchor, or onto a limit, without leaving the
/// limits. On equal movements the first candidate found is kept.
/// </summary>
public static class SnapUtility {
  /// <summary>
  /// How far a snapped range may stick out of its limits, for rounding only.
  /// </summary>
  private const float mc_fLimitTolerance = 0.0001f;

  /// <summary>
  /// Snaps when the target is within the distance, ends included: 1.45 with a distance of 0.1
  /// snaps onto 1.5. Otherwise the value comes back unchanged.
  /// </summary>
  public static bool Snap(float a_fValue, float a_fDistance, float a_fTarget, out float a_fSnappedValue) {
    bool bSnapped = Mathf.Abs(a_fTarget - a_fValue) <= a_fDistance;
    a_fSnappedValue = bSnapped ? a_fTarget : a_fValue;
    return bSnapped;
  }

  /// <summary>
  /// Snaps onto the nearest target reached. A target is reached when it lies within the distance
  /// plus the tolerance, and in a directed mode when it lies that way, or behind by no more than
  /// the tolerance. With targets 1.2 and 2.4, 1.25 snaps onto 1.2 in BiDirectionnal mode, onto
  /// nothing in Increasing mode with a distance of 0.1, and 1.205 snaps onto 1.2 in Increasing
  /// mode with a tolerance of 0.01.
  /// </summary>
  public static bool Snap(float a_fValue, float a_fDistance, List<float> a_oTargets, out float a_fSnappedValue, ESnapMode a_eSnapMode, float a_fTolerance) {
    a_fSnappedValue = a_fValue;
    bool bSnapped = false;
    foreach (float fTarget in a_oTargets) {
      float fMovement = fTarget - a_fValue;
      bool bReached = Mathf.Abs(fMovement) <= a_fDistance + a_fTolerance
        && (a_eSnapMode != ESnapMode.Increasing || fMovement >= -a_fTolerance)
        && (a_eSnapMode != ESnapMode.Decreasing || fMovement <= a_fTolerance);
      if (bReached && (!bSnapped || Mathf.Abs(fMovement) < Mathf.Abs(a_fSnappedValue - a_fValue))) {
        a_fSnappedValue = fTarget;
        bSnapped = true;
      }
    }
    return bSnapped;
  }

  /// <summary>
  /// Same as the list of values, each anchor giving its Min then its Max as targets.
  /// </summary>
  public static bool Snap(float a_fValue, float a_fDistance, List<SnapAnchor> a_oAnchors, out float a_fSnappedValue, ESnapMode a_eSnapMode, float a_fTolerance) {
    List<float> oTargets = new List<float>();
    foreach (SnapAnchor rAnchor in a_oAnchors) {
      oTargets.Add(rAnchor.Min);
      oTargets.Add(rAnchor.Max);
    }
    return Snap(a_fValue, a_fDistance, oTargets, out a_fSnappedValue, a_eSnapMode, a_fTolerance);
  }

  /// <summary>
  /// Snaps the range [a_fMin, a_fMax] as a whole; a_rResult.snapMovement is added to both ends.
  /// See the overload giving each end's result.
  /// </summary>
  public static bool SnapRange(float a_fMin, float a_fMax, float a_fDistance, List<SnapAnchor> a_oAnchors, float a_fLimitMin, float a_fLimitMax, out SnapResult a_rResult) {
    SnapResult oResultMin;
    SnapResult oResultMax;
    return SnapRange(a_fMin, a_fMax, a_fDistance, a_oAnchors, a_fLimitMin, a_fLimitMax, out a_rResult, out oResultMin, out oResultMax);
  }

  /// <summary>
  /// Each end of the range looks for its own snap within the distance: the low end onto an
  /// anchor's Max (sitting on it) or onto the low limit, the high end onto an anchor's Min
  /// (hanging under it) or onto the high limit. A snap that would take the range out of
  /// [a_fLimitMin, a_fLimitMax] is not taken. Each end keeps its smallest movement, anchors before
  /// limits on a tie, and a_rResult is the end with the smaller movement, the low end on a tie.
  /// Example: girts 1.1 to 1.2 and 2.3 to 2.4, distance 0.1, limits 0 to 5: the range 1.23 to 2.23
  /// gives a low end -0.03 onto girt 0 (SnapRangeMin) and a high end +0.07 onto girt 1
  /// (SnapRangeMax); the result is the low end's. An end that did not snap has snapType None,
  /// anchorIndex -1 and no movement.
  /// </summary>
  public static bool SnapRange(float a_fMin, float a_fMax, float a_fDistance, List<SnapAnchor> a_oAnchors, float a_fLimitMin, float a_fLimitMax, out SnapResult a_rResult, out SnapResult a_rResultMin, out SnapResult a_rResultMax) {
    a_rResultMin = new SnapResult();
    a_rResultMax = new SnapResult();

    // The limits come last, as the index past the anchors.
    for (int iAnchor = 0; iAnchor <= a_oAnchors.Count; ++iAnchor) {
      bool bLimit = iAnchor == a_oAnchors.Count;
      int iAnchorIndex = bLimit ? -1 : iAnchor;
      float fLowTarget = bLimit ? a_fLimitMin : a_oAnchors[iAnchor].Max;
      float fHighTarget = bLimit ? a_fLimitMax : a_oAnchors[iAnchor].Min;
      TrySnapRangeEnd(fLowTarget - a_fMin, a_fMin, a_fMax, a_fDistance, a_fLimitMin, a_fLimitMax, ESnapType.SnapRangeMin, iAnchorIndex, a_rResultMin);
      TrySnapRangeEnd(fHighTarget - a_fMax, a_fMin, a_fMax, a_fDistance, a_fLimitMin, a_fLimitMax, ESnapType.SnapRangeMax, iAnchorIndex, a_rResultMax);
    }

    bool bMaxWins = a_rResultMax.snapType != ESnapType.None
      && (a_rResultMin.snapType == ESnapType.None || Mathf.Abs(a_rResultMax.snapMovement) < Mathf.Abs(a_rResultMin.snapMovement));
    a_rResult = bMaxWins ? a_rResultMax : a_rResultMin;
    return a_rResult.snapType != ESnapType.None;
  }

  /// <summary>
  /// The values within [a_fMin, a_fMax], ends included, in their order. With values 5, 3 and 7
  /// and bounds 0.7 to 9.3, all three are kept; with bounds 4 to 6, only 5.
  /// </summary>
  public static List<float> GetValidSnapValues(List<float> a_oValues, float a_fMin, float a_fMax) {
    return a_oValues.FindAll(fValue => fValue >= a_fMin && fValue <= a_fMax);
  }

  /// <summary>
  /// Keeps the movement in a_rResult when it is within the distance, keeps the moved range inside
  /// the limits and is strictly smaller than the one already kept.
  /// </summary>
  private static void TrySnapRangeEnd(float a_fMovement, float a_fMin, float a_fMax, float a_fDistance, float a_fLimitMin, float a_fLimitMax, ESnapType a_eSnapType, int a_iAnchorIndex, SnapResult a_rResult) {
    if (Mathf.Abs(a_fMovement) > a_fDistance
        || a_fMin + a_fMovement < a_fLimitMin - mc_fLimitTolerance || a_fMax + a_fMovement > a_fLimitMax + mc_fLimitTolerance
        || (a_rResult.snapType != ESnapType.None && Mathf.Abs(a_fMovement) >= Mathf.Abs(a_rResult.snapMovement))) {
      return;
    }
    a_rResult.snapMovement = a_fMovement;
    a_rResult.snapType = a_eSnapType;
    a_rResult.anchorIndex = a_iAnchorIndex;
  }
}
