/// <summary>
/// The outcome of a snap. snapMovement is what is added to the snapped value or range; snapType
/// says which end snapped (None when nothing did); anchorIndex is the index, in the list given, of
/// the anchor snapped onto, or -1 when the snap was on a limit or did not happen.
/// </summary>
public class SnapResult {
  public float snapMovement = 0f;
  public ESnapType snapType = ESnapType.None;
  public int anchorIndex = -1;

  /// <summary>
  /// True only for a snap onto an anchor of the list, not onto a limit.
  /// </summary>
  public bool SnappedOnAnchor { get { return snapType != ESnapType.None && anchorIndex >= 0; } }
}
