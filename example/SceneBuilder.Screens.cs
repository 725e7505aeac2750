// The screens' transitions, the blueprint, its bay selector and a dimension label, wired as the
// scene wires them.
using System.Collections.Generic;
using UnityEngine;

public partial class Scene {
  public ModeManager modeManager;
  public Transitions_UIScreens uiScreens;
  public Transitions_BluePrint bluePrint;
  public TransitionsBetweenDimensionsAndConfiguration dimensionsAndConfiguration;
  public BluePrintSideWallBaySelector baySelector;
  public BluePrintsDimensionValueLabel dimensionLabel;
  /// <summary>
  /// The objects the transitions show and hide, by name.
  /// </summary>
  public Dictionary<string, GameObject> screenObjects = new Dictionary<string, GameObject>();
}

public static partial class SceneBuilder {
  private static void BuildScreens(Scene a_oScene) {
    Transitions_UIScreens rScreens = Add<Transitions_UIScreens>("UIScreens");
    rScreens.backgroundVertexColor = ScreenObject(a_oScene, "Background", rScreens).AddComponent<gkVertexColor>();
    rScreens.projectAnimationComponent = ScreenObject(a_oScene, "Project", rScreens).AddComponent<Animation>();
    rScreens.passThroughAnimations = new List<Transitions_UIScreens.PassThroughAnimation>();
    // Each category gets its own pass-through with its own Animation. ScreenObject files them by
    // the enum's name, such as "Erection".
    foreach (EModeCategory eCategory in new[] { EModeCategory.Localisation, EModeCategory.Erection, EModeCategory.Pricing }) {
      Transitions_UIScreens.PassThroughAnimation oPassThrough = new Transitions_UIScreens.PassThroughAnimation();
      oPassThrough.animationComponent = ScreenObject(a_oScene, eCategory.ToString(), rScreens).AddComponent<Animation>();
      oPassThrough.modeCategory = eCategory;
      rScreens.passThroughAnimations.Add(oPassThrough);
    }
    a_oScene.uiScreens = rScreens;

    // The dimensions' lines, arrows and values lie inside the dimensions, which open and close.
    TransitionsBetweenDimensionsAndConfiguration rDimensions = Add<TransitionsBetweenDimensionsAndConfiguration>("DimensionsAndConfiguration");
    GameObject oHud = ScreenObject(a_oScene, "DimensionsHUD", rDimensions);
    GameObject oOpenClose = ScreenObject(a_oScene, "Dimensions", rDimensions);
    // The values are parented under the Dimensions object, not the transitions, so deactivating
    // that object also hides the values.
    GameObject oValues = ScreenObject(a_oScene, "DimensionValues", oOpenClose.transform);
    GameObject oConfiguration = ScreenObject(a_oScene, "Configuration", rDimensions);
    rDimensions.dimensionsHudAnimationComponent = new List<Animation> { oHud.AddComponent<Animation>() };
    rDimensions.dimensionsAnimationComponent = oOpenClose.AddComponent<Animation>();
    // The lines, arrows and texts all sit under the values, so a hidden values object takes all
    // three away.
    rDimensions.dimensionsRenderers = new List<Renderer> { FadeRenderer(ScreenObject(a_oScene, "DimensionLines", oValues.transform)) };
    rDimensions.dimensionsVertexColors = new List<gkVertexColor> { ScreenObject(a_oScene, "DimensionArrows", oValues.transform).AddComponent<gkVertexColor>() };
    rDimensions.dimensionsTextMeshColors = new List<gkTextMeshColor> { ScreenObject(a_oScene, "DimensionTexts", oValues.transform).AddComponent<gkTextMeshColor>() };
    rDimensions.configurationFadeRenderer = FadeRenderer(oConfiguration);
    // Each of the four deactivation lists holds one object. Only the HUD, the open-close object
    // and the configuration hang directly from the transitions.
    rDimensions.toDeactivateOnClose = new List<GameObject> { oOpenClose };
    rDimensions.toDeactivateOnDimensionHUDClose = new List<GameObject> { oHud };
    rDimensions.toDeactivateOnHideDimension = new List<GameObject> { oValues };
    rDimensions.toDeactivateOnHideConfiguration = new List<GameObject> { oConfiguration };
    a_oScene.dimensionsAndConfiguration = rDimensions;

    // The blueprint holds its dimension label; the bay selector stays on the blueprints' object.
    Transitions_BluePrint rBluePrint = Add<Transitions_BluePrint>("BluePrints");
    rBluePrint.backgroundVertexColors = new List<gkVertexColor> { ScreenObject(a_oScene, "BluePrintBackground", rBluePrint).AddComponent<gkVertexColor>() };
    GameObject oBluePrint = ScreenObject(a_oScene, "BluePrint", rBluePrint);
    rBluePrint.bluePrintApparitionAnimationComponent = oBluePrint.AddComponent<Animation>();
    a_oScene.bluePrint = rBluePrint;
    // The bay selector shares the blueprints' object rather than the BluePrint child that animates
    // in.
    a_oScene.baySelector = rBluePrint.gameObject.AddComponent<BluePrintSideWallBaySelector>();
    a_oScene.dimensionLabel = ScreenObject(a_oScene, "DimensionLabel", oBluePrint.transform).AddComponent<BluePrintsDimensionValueLabel>();
    // The label's text colour sits on the label's own object.
    a_oScene.dimensionLabel.valueLabelTextMesh = a_oScene.dimensionLabel.gameObject.AddComponent<gkTextMeshColor>();
  }

  /// <summary>
  /// Any component's transform can be the parent, so a Transform also works. A repeated name would
  /// replace the earlier map entry, though both objects would remain. The names used in this file
  /// are all distinct.
  /// </summary>
  private static GameObject ScreenObject(Scene a_oScene, string a_sName, Component a_rParent) {
    GameObject oObject = new GameObject(a_sName);
    oObject.transform.parent = a_rParent.transform;
    a_oScene.screenObjects[a_sName] = oObject;
    return oObject;
  }

  /// <summary>
  /// Each call makes its own material, so the configuration and the dimension lines never share
  /// one.
  /// </summary>
  private static Renderer FadeRenderer(GameObject a_oObject) {
    MeshRenderer rRenderer = a_oObject.AddComponent<MeshRenderer>();
    rRenderer.sharedMaterial = new Material(Shader.Find("Transparent/Diffuse"));
    return rRenderer;
  }
}
