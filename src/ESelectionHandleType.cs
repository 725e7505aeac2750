/// <summary>
/// Four selection handle sides: left, right, top and bottom.
/// </summary>
public enum ESelectionHandleType {
  Left,
  Right,
  Top,
  Bottom
}
