/// <summary>
/// Four arrow dimensions: width, height, and the X and Y positions.
/// </summary>
public enum EArrowDimensionType {
  Width,
  Height,
  PositionX,
  PositionY
}
