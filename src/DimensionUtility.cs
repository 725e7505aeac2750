using System.Globalization;

/// <summary>
/// Metres as the text shown on the blueprints.
/// </summary>
public static class DimensionUtility {
  /// <summary>
  /// Two decimals, to the centimetre: 5.254 gives "5.25 m".
  /// </summary>
  public static string MetersToString_CentimetersPrecison(float a_fMeters) {
    return a_fMeters.ToString("0.00", CultureInfo.InvariantCulture) + " m";
  }

  /// <summary>
  /// One decimal: 5.254 gives "5.3 m".
  /// </summary>
  public static string MetersToString_DecimalPrecision(float a_fMeters) {
    return a_fMeters.ToString("0.0", CultureInfo.InvariantCulture) + " m";
  }
}
