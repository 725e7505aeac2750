/// <summary>
/// Metres as the text shown on the blueprints.
/// </summary>
public static class DimensionUtility {
  public static string MetersToString_CentimetersPrecison(float a_fMeters) {
    throw new System.NotImplementedException();
  }

  public static string MetersToString_DecimalPrecision(float a_fMeters) {
    throw new System.NotImplementedException();
  }
}
