/// <summary>
/// Selection modes for inter-girts areas: All or Horizontal.
/// </summary>
public enum EInterGirtsAreasSelectionMode {
  All,
  Horizontal
}
