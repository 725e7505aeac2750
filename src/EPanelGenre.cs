/// <summary>
/// Walls (end and side) take wall panels, roofs take roof panels.
/// </summary>
public enum EPanelGenre {
  Wall,
  Roof
}
