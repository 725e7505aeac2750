/// <summary>
/// The building's surfaces: the end walls (Front, Back), the side walls (Left, Right) and the roof
/// sides. RoofRight exists only under a double pitch.
/// </summary>
public enum ESurface {
  Front,
  Back,
  Left,
  Right,
  RoofLeft,
  RoofRight
}
