/// <summary>
/// Which end of a range snapped. SnapRangeMin: the low end, onto the high edge of an anchor (or
/// onto the low limit). SnapRangeMax: the high end, onto the low edge of an anchor (or onto the
/// high limit). None: nothing snapped.
/// </summary>
public enum ESnapType {
  None,
  SnapRangeMin,
  SnapRangeMax
}
