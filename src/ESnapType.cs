/// <summary>
/// What a snap was made on. SnapValue: a single value moved onto a target. SnapRangeMin: the low
/// end of a range moved onto the high edge of an anchor (or onto the low limit). SnapRangeMax: the
/// high end of a range moved onto the low edge of an anchor (or onto the high limit).
/// </summary>
public enum ESnapType {
  None,
  SnapValue,
  SnapRangeMin,
  SnapRangeMax
}
