/// <summary>
/// LPA: single-skin sheeting. POLAR: insulated sandwich panels, priced with their thickness.
/// </summary>
public enum EPanelType {
  LPA,
  POLAR
}
