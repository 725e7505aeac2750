/// <summary>
/// An accessory dimension is given either as a Range or as a List.
/// </summary>
public enum EAccessoryDimensionType {
  Range,
  List
}
