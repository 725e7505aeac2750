// The scene builder: it builds in code what the scene and the prefabs would hold, with their
// inspector values, wired as the scene wires them. The tests build their scenes through it too.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// What the start and the tests reach in the built scene.
/// </summary>
public partial class Scene {
  public BuildingShapeAndDimensions dimensions;
  public BuildingSurfaces surfaces;
  public PricingDocumentGenerator pricing;
  public TextField snowLoad, altitude, windLoad, additionalLoad;
  public TextField locationName, locationStreet, locationPostCode, locationCity;
  public DropdownList locationCountry;

  public BuildingSurface Surface(ESurface a_eSurface) {
    return surfaces.GetSurface(a_eSurface);
  }
}

public static partial class SceneBuilder {
  /// <summary>
  /// Unloads whatever scene ran before, then builds a new one and runs its first frame.
  /// </summary>
  public static Scene Build() {
    CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    EngineHost.Clear();
    Scene oScene = new Scene();
    BuildSettings(oScene);
    BuildBuilding(oScene);
    BuildPricing(oScene);
    BuildAccessories(oScene);
    BuildHandles(oScene);
    BuildArcPillars(oScene);
    BuildScreens(oScene);
    BuildFrames(oScene);
    BuildWindowRows(oScene);
    BuildDeleteDuplicate(oScene);
    BuildSurfaceMode(oScene);
    EngineHost.RunFrame(0f);
    return oScene;
  }

  private static T Add<T>(string a_sName) where T : Component {
    return new GameObject(a_sName).AddComponent<T>();
  }

  private static void BuildSettings(Scene a_oScene) {
    a_oScene.modeManager = Add<ModeManager>("ModeManager");
    Add<StandardGirtsHeights>("StandardGirtsHeights");
    Add<Parameters_Girts>("Parameters_Girts");
    Add<Parameters_Columns>("Parameters_Columns");
    Add<Parameters_ForbiddenZone>("Parameters_ForbiddenZone");
    Add<BuildingSurfaceColors>("BuildingSurfaceColors");
    Add<SizeCategory>("SizeCategory");
    Parameters_Countries rCountries = Add<Parameters_Countries>("Parameters_Countries");
    rCountries.countries = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Countries.txt")));
  }

  /// <summary>
  /// WallFrames captures the surfaces in its Awake, so it comes after them, while the roof is a
  /// double pitch and has both sides.
  /// </summary>
  private static void BuildBuilding(Scene a_oScene) {
    a_oScene.dimensions = Add<BuildingShapeAndDimensions>("BuildingShapeAndDimensions");
    a_oScene.surfaces = Add<BuildingSurfaces>("BuildingSurfaces");
    Add<WallFrames>("WallFrames");
  }

  private static void BuildPricing(Scene a_oScene) {
    GameObject oPricing = new GameObject("Pricing");
    a_oScene.snowLoad = AddTextField(oPricing, "SnowLoad");
    a_oScene.altitude = AddTextField(oPricing, "Altitude");
    a_oScene.windLoad = AddTextField(oPricing, "WindLoad");
    a_oScene.additionalLoad = AddTextField(oPricing, "AdditionalLoad");
    a_oScene.locationName = AddTextField(oPricing, "Name");
    a_oScene.locationStreet = AddTextField(oPricing, "Street");
    a_oScene.locationPostCode = AddTextField(oPricing, "PostCode");
    a_oScene.locationCity = AddTextField(oPricing, "City");
    a_oScene.locationCountry = new GameObject("Country").AddComponent<DropdownList>();
    a_oScene.locationCountry.transform.parent = oPricing.transform;
    a_oScene.locationCountry.items.AddRange(Parameters_Countries.Instance.CountryNames);

    PricingDocumentGenerator rPricing = oPricing.AddComponent<PricingDocumentGenerator>();
    rPricing.snowLoad = a_oScene.snowLoad;
    rPricing.altitude = a_oScene.altitude;
    rPricing.windLoad = a_oScene.windLoad;
    rPricing.additionalLoad = a_oScene.additionalLoad;
    rPricing.buildingLocationName = a_oScene.locationName;
    rPricing.buildingLocationStreet = a_oScene.locationStreet;
    rPricing.buildingLocationPostCode = a_oScene.locationPostCode;
    rPricing.buildingLocationCity = a_oScene.locationCity;
    rPricing.buildingLocationCountry = a_oScene.locationCountry;
    a_oScene.pricing = rPricing;
  }

  private static TextField AddTextField(GameObject a_oParent, string a_sName) {
    TextField rTextField = new GameObject(a_sName).AddComponent<TextField>();
    rTextField.transform.parent = a_oParent.transform;
    return rTextField;
  }
}
