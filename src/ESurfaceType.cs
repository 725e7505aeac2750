/// <summary>
/// EndWall: Front and Back. SideWall: Left and Right. Roof: RoofLeft and RoofRight.
/// </summary>
public enum ESurfaceType {
  EndWall,
  SideWall,
  Roof
}
