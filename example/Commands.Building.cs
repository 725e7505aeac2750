// Commands of the building and of the pricing document.

public partial class Commands {
  /// <summary>
  /// Called from the constructor. The brace and unbrace commands go through BayIndex first, so a
  /// bay outside the building is reported and the bay's state is left as it was.
  /// </summary>
  private void RegisterBuildingCommands() {
    m_oCommands["building"] = SetBuilding;
    m_oCommands["brace"] = a_sArgs => m_oScene.dimensions.SetSideWallBayBraced(BayIndex(a_sArgs, 1), true);
    m_oCommands["unbrace"] = a_sArgs => m_oScene.dimensions.SetSideWallBayBraced(BayIndex(a_sArgs, 1), false);
    m_oCommands["field"] = SetField;
    m_oCommands["pricing"] = a_sArgs => m_oOutput.WriteLine(m_oScene.pricing.GeneratePricing());
  }

  /// <summary>
  /// building width|length|height|slope|bays|pitch VALUE
  /// </summary>
  private void SetBuilding(string[] a_sArgs) {
    BuildingShapeAndDimensions rDimensions = m_oScene.dimensions;
    // Word throws when the property word is missing. Each case checks its own value before
    // anything is set, so a refused value changes nothing.
    switch (Word(a_sArgs, 1)) {
      case "width": rDimensions.Width = Positive(a_sArgs, 2); break;
      case "length": rDimensions.Length = Positive(a_sArgs, 2); break;
      case "height": rDimensions.Height = Positive(a_sArgs, 2); break;
      case "slope":
        float fSlope = Float(a_sArgs, 2);
        // Zero is accepted and 90 is not: 45 is set, while 90 or -1 is refused.
        if (fSlope < 0f || fSlope >= 90f) {
          throw new CommandException("a slope lies from 0 to under 90 degrees");
        }
        rDimensions.RoofSlope = fSlope;
        break;
      case "bays":
        int iBays = Int(a_sArgs, 2);
        // Zero or negative counts are refused here. Int has already refused non-integers.
        if (iBays < 1) {
          throw new CommandException("a building has at least one bay");
        }
        rDimensions.SideWallBayCount = iBays;
        break;
      case "pitch":
        string sPitch = Word(a_sArgs, 2);
        if (sPitch != "single" && sPitch != "double") {
          throw new CommandException("a pitch is single or double");
        }
        // Only the two words checked above reach this line, so the choice is between just these
        // two roof types.
        rDimensions.RoofType = sPitch == "single" ? ERoofType.SinglePitch : ERoofType.DoublePitch;
        break;
      // a_sArgs[1] is known to exist here, because Word(a_sArgs, 1) has already succeeded.
      default: throw new CommandException("'" + a_sArgs[1] + "' is not width, length, height, slope, bays or pitch");
    }
    // Runs after any accepted change and prints every dimension, not only the one that was set. A
    // thrown exception skips the print.
    m_oOutput.WriteLine("building: width " + F(rDimensions.Width) + " length " + F(rDimensions.Length) + " height " + F(rDimensions.Height)
      + " slope " + F(rDimensions.RoofSlope) + " bays " + rDimensions.SideWallBayCount + " " + rDimensions.RoofType);
  }

  /// <summary>
  /// field NAME TEXT...: the text is the rest of the line; no text empties the field.
  /// </summary>
  private void SetField(string[] a_sArgs) {
    // Joins the words after the field name with single spaces. Run's split has already dropped the
    // empty words, so runs of spaces in the line collapse to one. For "field city" the count is
    // Max(0, 0) = 0, which gives an empty text and clears the field.
    string sText = string.Join(" ", a_sArgs, 2, System.Math.Max(0, a_sArgs.Length - 2));
    switch (Word(a_sArgs, 1)) {
      case "snow": m_oScene.snowLoad.Text = sText; break;
      case "altitude": m_oScene.altitude.Text = sText; break;
      case "wind": m_oScene.windLoad.Text = sText; break;
      case "load": m_oScene.additionalLoad.Text = sText; break;
      case "name": m_oScene.locationName.Text = sText; break;
      case "street": m_oScene.locationStreet.Text = sText; break;
      case "postcode": m_oScene.locationPostCode.Text = sText; break;
      case "city": m_oScene.locationCity.Text = sText; break;
      case "country":
        // The country must match an item of the list; SelectItem returning false is reported as an
        // error.
        if (!m_oScene.locationCountry.SelectItem(sText)) {
          throw new CommandException("'" + sText + "' is not a country of the list");
        }
        break;
      default: throw new CommandException("'" + a_sArgs[1] + "' is not snow, altitude, wind, load, name, street, postcode, city or country");
    }
  }

  /// <summary>
  /// Valid indices run from 0 to SideWallBayCount - 1. With 4 bays, 0 to 3 are accepted and 4 is
  /// refused.
  /// </summary>
  private int BayIndex(string[] a_sArgs, int a_iIndex) {
    int iBay = Int(a_sArgs, a_iIndex);
    if (iBay < 0 || iBay >= m_oScene.dimensions.SideWallBayCount) {
      throw new CommandException("bay " + iBay + " is not between 0 and " + (m_oScene.dimensions.SideWallBayCount - 1));
    }
    return iBay;
  }

  /// <summary>
  /// Zero and negative values are refused. This holds the building's dimensions above 0.
  /// </summary>
  private static float Positive(string[] a_sArgs, int a_iIndex) {
    float fValue = Float(a_sArgs, a_iIndex);
    if (fValue <= 0f) {
      throw new CommandException("'" + a_sArgs[a_iIndex] + "' is not above 0");
    }
    return fValue;
  }
}
