/*
 * Checks the pricing XML that TestScene.Pricing builds from the scene after running its commands.
 * Each test changes the building through commands or directly on scene.dimensions, and some reuse
 * one scene across several Pricing calls. It then loads GeneratePricing's output and queries it by
 * XPath. Values are compared as exact strings, so decimal separators and precision are checked
 * along with the numbers. Both helpers return matches in document order, which the array
 * assertions depend on.
 */
using System.Globalization;
using System.Linq;
using System.Xml;
using Xunit;

public class PricingTests {
  /// <summary>
  /// Cast&lt;XmlElement&gt; throws if the XPath selects anything other than elements, such as
  /// attribute or text nodes.
  /// </summary>
  private static XmlElement[] All(XmlDocument a_oDocument, string a_sXPath) {
    return a_oDocument.SelectNodes(a_sXPath).Cast<XmlElement>().ToArray();
  }

  /// <summary>
  /// A missing attribute reads as an empty string, so the assertion fails on its value rather than
  /// throwing.
  /// </summary>
  private static string[] Attributes(XmlDocument a_oDocument, string a_sXPath, string a_sAttribute) {
    return All(a_oDocument, a_sXPath).Select(oElement => oElement.GetAttribute(a_sAttribute)).ToArray();
  }

  [Fact]
  public void DocumentFollowsTheBuildingAndTheFields() {
    XmlDocument oDocument = new TestScene().Pricing(
      "building width 16", "building length 20", "building height 6", "building slope 15", "building bays 4",
      "brace 1", "field snow", "field wind 0.6", "field city Ghent", "field country Belgium");

    XmlElement rBuilding = All(oDocument, "/Project/Building")[0];
    // Width 16 on a double pitch puts half the width, 16 / 2 = 8, in the first and last slots.
    Assert.Equal("8;0;0;8", rBuilding.GetAttribute("spans"));
    Assert.Equal("15;0;0;15", rBuilding.GetAttribute("slopes"));
    Assert.Equal("20", rBuilding.GetAttribute("length"));
    Assert.Equal("4", rBuilding.GetAttribute("toBay"));
    // The snow load is written with three decimals, while the wind load keeps the 0.6 it was
    // given.
    Assert.Equal("0.300", Attributes(oDocument, "//ECSnowLoad", "snowLoad").Single());
    Assert.Equal("0.6", Attributes(oDocument, "//ECWindLoad", "windLoad").Single());
    // The country name Belgium comes out as the ISO code on both the job-site and delivery
    // addresses.
    Assert.Equal(new[] { "BE", "BE" }, Attributes(oDocument, "//JobSiteAddress|//DeliveryAddress", "countryISO"));

    // One frame a surface; the side walls' three inner bays give columns at 5, 10 and 15.
    Assert.Equal(6, All(oDocument, "/Project/Building/Frame").Length);
    // A 20 m length in 4 bays makes 5 m bays, so the inner columns stand at 5, 10 and 15.
    Assert.Equal(new[] { "5", "10", "15" }, Attributes(oDocument, "/Project/Building/Frame[@axis='3']/Column", "xpos"));
    Assert.Equal(new[] { "0", "5", "10", "15", "20" }, Attributes(oDocument, "//Sidewall[1]//Surface/Axis", "xPos"));
    // Bay 1 from the front is the second bay of the right wall and the third of the left wall.
    Assert.Equal(new[] { "3", "2" }, Attributes(oDocument, "//Sidewall//Surface/WBBay", "refBay"));

    XmlElement rPeak = All(oDocument, "//Roof-system/Peak").Single();
    Assert.Equal("-15", rPeak.GetAttribute("slope2"));
    // The sloped length from eave to peak: 8 / cos 15° ≈ 8.282.
    float fRoofSurfaceHeight = 8f / UnityEngine.Mathf.Cos(15f * UnityEngine.Mathf.Deg2Rad);
    Assert.Equal(new[] { "0", "20" }, All(oDocument, "//Roof-system/Peak/Point").Select(o => o.GetAttribute("x")).ToArray());
    Assert.Equal(fRoofSurfaceHeight, float.Parse(All(oDocument, "//Roof-system/Peak/Point")[0].GetAttribute("y")), 3);
    Assert.Equal(new[] { "15", "-15" }, Attributes(oDocument, "//Roof-slope", "slope"));
    // Each of the six downspouts is as long as the 6 m building height.
    Assert.Equal(new[] { "6", "6", "6", "6", "6", "6" }, Attributes(oDocument, "//Downspout", "length"));
    // The roofs are in the roof system only, not end walls.
    Assert.Equal(new[] { "EWFront", "EWBack" }, Attributes(oDocument, "/Project/Building/Endwall//Surface", "name"));
  }

  [Fact]
  public void NumbersUseADotUnderACommaLocale() {
    TestScene oScene = new TestScene();
    // de-DE writes decimals with a comma, so "7,75" would show that the culture leaked into the
    // XML.
    CultureInfo.CurrentCulture = new CultureInfo("de-DE");
    try {
      XmlDocument oDocument = oScene.Pricing("building width 15.5", "building slope 12.5");
      XmlElement rBuilding = All(oDocument, "/Project/Building")[0];
      Assert.Equal("7.75;0;0;7.75", rBuilding.GetAttribute("spans"));
      Assert.Equal("12.5", Attributes(oDocument, "//Roof-slope", "slope")[0]);
    } finally {
      // The culture is reset so the following tests, which run one after another, are not left
      // under de-DE.
      CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }
  }

  [Fact]
  public void SingleAndDoublePitchDiffer() {
    TestScene oScene = new TestScene();
    // The first document is built from the default double pitch with width 12 and slope 10.
    XmlDocument oDouble = oScene.Pricing("building width 12", "building slope 10");
    Assert.Equal(5, All(oDouble, "//RightAxis").Length);
    Assert.Equal(5, All(oDouble, "//LeftAxis").Length);
    Assert.Single(All(oDouble, "//Peak"));
    Assert.Equal(2, All(oDouble, "//Roof-slope").Length);

    // Same scene, so the width of 12 and slope of 10 set above still apply; only the pitch
    // changes.
    XmlDocument oSingle = oScene.Pricing("building pitch single");
    XmlElement rBuilding = All(oSingle, "/Project/Building")[0];
    // A single pitch puts the whole 12 m width in the first slot and leaves the others 0.
    Assert.Equal("12;0;0;0", rBuilding.GetAttribute("spans"));
    Assert.Equal("10;0;0;0", rBuilding.GetAttribute("slopes"));
    // The right eave rises across the full width: 5 + 12 · tan 10° ≈ 5 + 2.116 = 7.116.
    float fRightHeight = 5f + 12f * UnityEngine.Mathf.Tan(10f * UnityEngine.Mathf.Deg2Rad);
    Assert.Equal(fRightHeight, float.Parse(rBuilding.GetAttribute("eaveHeightRight")), 3);
    Assert.Empty(All(oSingle, "//RightAxis"));
    Assert.Empty(All(oSingle, "//LeftAxis"));
    Assert.Empty(All(oSingle, "//Peak"));
    Assert.Single(All(oSingle, "//Roof-slope"));
    // With no right slope, every roof axis gives that slope a length of 0.
    Assert.All(Attributes(oSingle, "//Roof-system/Surface/Axis", "rightLengthRoofSlope"), s => Assert.Equal("0", s));
    // A single pitch roof's outline ends on the eave trim, not the peak.
    Assert.Equal(new[] { "RAKE", "EAVETRIM", "RAKE", "GUTTERS" }, Attributes(oSingle, "//Roof-system/Roof-slope//Z-zone//Segment/Condition", "type"));
  }

  [Fact]
  public void SheetingFollowsPanelTypeAndThickness() {
    TestScene oScene = new TestScene();
    BuildingShapeAndDimensions rDimensions = oScene.scene.dimensions;
    // These fields are set directly, without a command, and are read by the next Pricing call.
    rDimensions.roofPanelThickness = 100;
    rDimensions.wallPanelThickness = 80;
    XmlDocument oPolar = oScene.Pricing();
    // At 100 mm the roof name takes QAJ; at 150 mm, checked below, it takes QAL.
    Assert.Equal("QAJ100mm", All(oPolar, "/Project/Building")[0].GetAttribute("roofCladdingType"));
    Assert.All(Attributes(oPolar, "//Wall-system", "sheetingType"), s => Assert.Equal("QFB80mm", s));
    rDimensions.roofPanelThickness = 150;
    Assert.Equal("QAL150mm", All(oScene.Pricing(), "/Project/Building")[0].GetAttribute("roofCladdingType"));

    rDimensions.roofPanelType = EPanelType.LPA;
    rDimensions.wallPanelType = EPanelType.LPA;
    XmlDocument oLpa = oScene.Pricing();
    // With LPA panels the cladding names carry no thickness.
    Assert.Equal("LPR", All(oLpa, "/Project/Building")[0].GetAttribute("roofCladdingType"));
    Assert.All(Attributes(oLpa, "//Wall-system", "sheetingType"), s => Assert.Equal("PA", s));
    // Without POLAR panels no surface has an insulation zone.
    Assert.Empty(All(oLpa, "//Insulation-zone"));
  }

  [Fact]
  public void InsulationZoneAndIsobloc() {
    TestScene oScene = new TestScene();
    BuildingShapeAndDimensions rDimensions = oScene.scene.dimensions;
    rDimensions.wallPanelThickness = 120;
    rDimensions.roofPanelThickness = 120;
    XmlDocument oDocument = oScene.Pricing();
    // A wall of 120 is no isobloc; a roof of 120 is.
    Assert.Equal("N", Attributes(oDocument, "//Component[@name='SWLeftWall']/Insulation-zone", "isobloc").Single());
    // At the same 120 mm thickness, isobloc is N for the wall and Y for every roof insulation
    // zone.
    Assert.All(Attributes(oDocument, "//Roof-system//Insulation-zone", "isobloc"), s => Assert.Equal("Y", s));
    Assert.All(Attributes(oDocument, "//Insulation-zone", "thickness"), s => Assert.Equal("120", s));

    // With a wall thickness of 0, the left wall gets no insulation zone.
    rDimensions.wallPanelThickness = 0;
    Assert.Empty(All(oScene.Pricing(), "//Component[@name='SWLeftWall']/Insulation-zone"));
  }

  [Fact]
  public void ConditionTypesOfEachSurface() {
    XmlDocument oDocument = new TestScene().Pricing();
    // The end wall's outline has five segments, with two rakes meeting at the peak. The side
    // wall's outline below has four.
    Assert.Equal(new[] { "SW", "RAKE", "RAKE", "SW", "CC" }, Attributes(oDocument, "//Endwall[1]//Z-zone//Segment/Condition", "type"));
    Assert.Equal(new[] { "EW", "RF", "EW", "CC" }, Attributes(oDocument, "//Sidewall[1]//Z-zone//Segment/Condition", "type"));
    Assert.Equal(new[] { "RAKE", "PEAK", "RAKE", "GUTTERS" }, Attributes(oDocument, "//Roof-system/Roof-slope[1]//Z-zone//Segment/Condition", "type"));
    // The insulation zone's outline has no conditions.
    Assert.Empty(All(oDocument, "//Insulation-zone//Condition"));
  }
}
