// The scene's accessory part: the camera, the modes, the factory, the accessory types and a prefab
// for each accessory kind, wired as its prefab would be.
using System.Collections.Generic;
using UnityEngine;

public partial class Scene {
  /// <summary>
  /// Every accessory's mover takes this camera as its dragging camera, and so does each size
  /// handle's mover in BuildHandles. It must therefore be set before any prefab or handle is built.
  /// </summary>
  public Camera camera;
  public Transform iconAnchor;
  /// <summary>
  /// Prefabs are keyed by type name ("window", "door", "skylight", "vent", "ridgevent"), the same
  /// string each prefab carries as its accessoryID. BuildWindowRows finds the prefabs' holder
  /// through the "window" entry, so the window must be built first.
  /// </summary>
  public Dictionary<string, Accessory> prefabs = new Dictionary<string, Accessory>();
  public List<Accessory> accessories = new List<Accessory>();
}

public static partial class SceneBuilder {
  /// <summary>
  /// The camera is assigned before any prefab is built, because BuildAccessoryBase hands
  /// a_oScene.camera to each mover. Built any earlier, the movers would hold no camera.
  /// </summary>
  private static void BuildAccessories(Scene a_oScene) {
    Add<AccessoryFactory>("AccessoryFactory");
    // BuildRoofAccessories is called below, after this component is added, and it appends its
    // types through Parameters_Accessories.Instance.
    Parameters_Accessories rParameters = Add<Parameters_Accessories>("Parameters_Accessories");
    // A window may be 0.6 to 3 m wide and 0.6 to 2 m high. Its prefab's 1.2 by 1 m lies inside
    // that range.
    rParameters.accessoriesParameters.Add(AccessoryType("window", 0.6f, 3f, 0.6f, 2f));
    // The door is kept in a local so its value lists can be filled before it joins the types list.
    AccessoryParameters oDoor = AccessoryType("door", 1f, 6f, 2f, 4f);
    // A door's standard widths, each with its height.
    oDoor.width.valuesList.AddRange(new[] { 1f, 2f, 3f, 4f });
    // Widths and heights pair by index. The prefab's 3 by 2.1 m is the third pair, and every pair
    // lies inside the 1 to 6 by 2 to 4 m ranges.
    oDoor.height.valuesList.AddRange(new[] { 2f, 2.05f, 2.1f, 2.4f });
    rParameters.accessoriesParameters.Add(oDoor);

    a_oScene.camera = Add<Camera>("Camera");
    // Where a new accessory waits before it is dragged: low in the view, two metres away.
    a_oScene.iconAnchor = new GameObject("IconAnchor").transform;
    a_oScene.iconAnchor.parent = a_oScene.camera.transform;
    a_oScene.iconAnchor.localPosition = new Vector3(0f, -0.45f, 2f);

    GameObject oPrefabs = new GameObject("Prefabs");
    // The holder is made inactive before any prefab is parented to it. Components added under an
    // inactive object get no Awake, so the prefabs stay dormant.
    oPrefabs.SetActive(false);
    a_oScene.prefabs["window"] = BuildWindow(a_oScene, oPrefabs.transform);
    BuildRoofAccessories(a_oScene, oPrefabs.transform);
    a_oScene.prefabs["door"] = BuildDoor(a_oScene, oPrefabs.transform);
  }

  /// <summary>
  /// Returns a new type; the caller must add it to the types list. A min equal to its max fixes
  /// that side, as with the vent's 1 by 1 m.
  /// </summary>
  private static AccessoryParameters AccessoryType(string a_sName, float a_fMinWidth, float a_fMaxWidth, float a_fMinHeight, float a_fMaxHeight) {
    AccessoryParameters oType = new AccessoryParameters();
    oType.accessoryName = a_sName;
    oType.width.rangeMin = a_fMinWidth;
    oType.width.RangeMax = a_fMaxWidth;
    oType.height.rangeMin = a_fMinHeight;
    oType.height.RangeMax = a_fMaxHeight;
    return oType;
  }

  /// <summary>
  /// The parts every accessory has: its size, its drag through the camera, its shape, its surface
  /// infos and the constraint that lays it on the surface. Components run in the order they are
  /// added, so the surface is known and the accessory laid on it before the other infos update.
  /// </summary>
  private static Accessory BuildAccessoryBase(Scene a_oScene, Transform a_rPrefabs, string a_sType, Vector2 a_f2Size) {
    GameObject oRoot = new GameObject(a_sType);
    // The root is parented before any component is added, so every component below is added under
    // the inactive holder.
    oRoot.transform.parent = a_rPrefabs;
    Accessory rAccessory = oRoot.AddComponent<Accessory>();
    // The ID is the type name. BuildWindowRows overwrites it with "windowrow" on the prefab it
    // builds through BuildWindow.
    rAccessory.accessoryParameters.accessoryID = a_sType;
    rAccessory.size = oRoot.AddComponent<AccessorySize>();
    rAccessory.size.accessory = rAccessory;
    rAccessory.size.Size = a_f2Size;
    rAccessory.duplicatedAccessoryState = oRoot.AddComponent<DuplicatedAccessoryState>();
    rAccessory.duplicatedAccessoryState.accessory = rAccessory;

    // The handle and the mover sit on the root, so dragging moves the whole accessory, its shape
    // and renderer included.
    gkDraggingHandle rHandle = oRoot.AddComponent<gkDraggingHandle>();
    rAccessory.draggableObject = oRoot.AddComponent<DraggableObject>();
    rAccessory.draggableObject.accessory = rAccessory;
    rAccessory.draggableObject.draggingHandle = rHandle;
    gkDraggingMover rMover = oRoot.AddComponent<gkDraggingMover>();
    rMover.draggingHandle = rHandle;
    rMover.transformToDrag = oRoot.transform;
    rMover.draggingMovementCamera = a_oScene.camera;

    // The shape is a unit square scaled to the accessory's size.
    GameObject oShape = new GameObject("Shape");
    oShape.transform.parent = oRoot.transform;
    rAccessory.polygonShape = oShape.AddComponent<gkPolygonShape>();
    rAccessory.polygonShape.polygon.polygonXYPlaneTransform = oShape.transform;
    // The corners run from bottom left, clockwise. For the 1.2 by 1 m window they become ±0.6 by
    // ±0.5.
    rAccessory.polygonShape.polygon.polygon2D.Vertices.AddRange(new[] { new Vector2(-0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, -0.5f) });
    ScaleToMatchAccessorySize rScale = oShape.AddComponent<ScaleToMatchAccessorySize>();
    rScale.accessorySize = rAccessory.size;

    AccessoryDraggingController rController = oRoot.AddComponent<AccessoryDraggingController>();
    rController.accessory = rAccessory;
    rAccessory.draggingController = rController;
    rController.surfaceDraggingInfos = oRoot.AddComponent<SurfaceDraggingInfos>();
    rController.surfaceDraggingInfos.draggingMover = rMover;
    rController.surfaceDraggingInfos.polygonShape = rAccessory.polygonShape;
    // Example: a 1.2 m window enters a surface once its centre crosses the edge. It leaves only
    // when all four corners are outside. BuildRidgeVent replaces this mode with RidgePole.
    rController.surfaceDraggingInfos.enterAndExitMode = SurfaceDraggingInfos.EEnterAndExitSurfaceMode.EnterWhenCenterInExitWhenAllVerticesOut;
    oRoot.AddComponent<DraggingConstraint_SnapAndParentOnSurface>().surfaceDraggingInfos = rController.surfaceDraggingInfos;
    return rAccessory;
  }

  /// <summary>
  /// Reads draggingController.surfaceDraggingInfos, so it may only be called after
  /// BuildAccessoryBase has set the controller.
  /// </summary>
  private static T AddInfos<T>(Accessory a_rAccessory) where T : DraggingInfos {
    T rInfos = a_rAccessory.gameObject.AddComponent<T>();
    rInfos.accessoryDraggingController = a_rAccessory.draggingController;
    rInfos.surfaceDragger = a_rAccessory.draggingController.surfaceDraggingInfos;
    return rInfos;
  }

  /// <summary>
  /// The validator goes on the list's own object. The list keeps the order of the calls, so window
  /// and door check in the order they are added.
  /// </summary>
  private static T AddValidator<T>(DropValidators a_rDropValidators) where T : DropValidator {
    T rValidator = a_rDropValidators.gameObject.AddComponent<T>();
    rValidator.dropValidators = a_rDropValidators;
    a_rDropValidators.dropValidators.Add(rValidator);
    return rValidator;
  }

  /// <summary>
  /// Creates the empty list that AddValidator appends to, so this must come before any AddValidator
  /// call.
  /// </summary>
  private static DropValidators AddDropValidators(Accessory a_rAccessory) {
    DropValidators rDropValidators = a_rAccessory.gameObject.AddComponent<DropValidators>();
    rDropValidators.dropValidators = new List<DropValidator>();
    return rDropValidators;
  }

  /// <summary>
  /// Whether a drag would be valid, and the frames shown while dragging.
  /// </summary>
  private static void AddValidityAndDisplay(Accessory a_rAccessory) {
    SurfaceDraggingInfos rSurfaceDragger = a_rAccessory.draggingController.surfaceDraggingInfos;
    DraggingValidityInfos rValidity = a_rAccessory.gameObject.AddComponent<DraggingValidityInfos>();
    rValidity.accessoryDraggingController = a_rAccessory.draggingController;
    rValidity.surfaceDragger = rSurfaceDragger;
    a_rAccessory.gameObject.AddComponent<DraggingValidityRenderer>().draggingValidityInfos = rValidity;
    DraggingDisplay rDisplay = a_rAccessory.gameObject.AddComponent<DraggingDisplay>();
    rDisplay.surfaceDragger = rSurfaceDragger;
    rDisplay.wallFramesDisplayFilter = new WallFrameDisplayFilter();
  }

  private static Accessory BuildWindow(Scene a_oScene, Transform a_rPrefabs) {
    Accessory rWindow = BuildAccessoryBase(a_oScene, a_rPrefabs, "window", new Vector2(1.2f, 1f));
    AccessoryDraggingController rController = rWindow.draggingController;
    SurfaceDraggingInfos rSurfaceDragger = rController.surfaceDraggingInfos;

    // The refresher forces the infos in order first; their own updates then take the centres.
    DraggingInfosRefresher rRefresher = rWindow.gameObject.AddComponent<DraggingInfosRefresher>();
    rRefresher.surfaceDragger = rSurfaceDragger;
    // The bay infos are the first link: the area reads the bay, and the girt and stud infos read
    // both.
    BayDraggingInfos rBay = AddInfos<BayDraggingInfos>(rWindow);
    rController.bayDraggingInfos = rBay;
    InterGirtsAreaDraggingInfos rArea = AddInfos<InterGirtsAreaDraggingInfos>(rWindow);
    rArea.bayDraggingInfo = rBay;
    rController.interGirtsAreaDraggingInfos = rArea;
    GirtDraggingInfos rGirt = AddInfos<GirtDraggingInfos>(rWindow);
    rGirt.bayDaggingInfos = rBay;
    rGirt.interGirtsAreaDraggingInfos = rArea;
    rController.girtDraggingInfos = rGirt;
    StudDraggingInfos rStud = AddInfos<StudDraggingInfos>(rWindow);
    rStud.bayDraggingInfos = rBay;
    rStud.interGirtsAreaDraggingInfos = rArea;
    // The refresher's list follows those reads: bay, area, then girt and stud.
    rRefresher.draggingInfos = new List<DraggingInfos> { rBay, rArea, rGirt, rStud };

    DraggingConstraint_SnapOnGirt rSnapOnGirt = rWindow.gameObject.AddComponent<DraggingConstraint_SnapOnGirt>();
    rSnapOnGirt.accessoryDraggingController = rController;
    rSnapOnGirt.surfaceDragger = rSurfaceDragger;
    rSnapOnGirt.girtDraggingInfos = rGirt;
    DraggingConstraint_SnapOnStud rSnapOnStud = rWindow.gameObject.AddComponent<DraggingConstraint_SnapOnStud>();
    rSnapOnStud.accessoryDraggingController = rController;
    rSnapOnStud.surfaceDragger = rSurfaceDragger;
    rSnapOnStud.studDraggingInfos = rStud;
    // Snap on girt, snap on stud and attach on girt are added in that order. The forbidden-zone
    // modifiers follow them.
    DraggingConstraint_AttachOnGirt rAttach = rWindow.gameObject.AddComponent<DraggingConstraint_AttachOnGirt>();
    rAttach.accessoryDraggingController = rController;
    rAttach.surfaceDragger = rSurfaceDragger;
    rAttach.girtDraggingInfos = rGirt;
    DraggingModifier_AddInterGirtsAreaForbiddenZone rBand = rWindow.gameObject.AddComponent<DraggingModifier_AddInterGirtsAreaForbiddenZone>();
    rBand.accessoryDraggingController = rController;
    rBand.surfaceDragger = rSurfaceDragger;
    rBand.interGirtsAreaDraggingInfos = rArea;
    rBand.studDraggingInfos = rStud;
    DraggingModifier_AddSurfaceForbiddenZone rZone = rWindow.gameObject.AddComponent<DraggingModifier_AddSurfaceForbiddenZone>();
    rZone.accessoryDraggingController = rController;
    rZone.surfaceDragger = rSurfaceDragger;
    // The surface zone the window adds is of the translucent type.
    rZone.forbiddenZoneType = DraggingModifier_AddSurfaceForbiddenZone.EForbiddenZoneType.Translucide;

    DropValidators rDropValidators = AddDropValidators(rWindow);
    AddValidator<CantDropOnBracedBay>(rDropValidators);
    AddValidator<CantDropOnFirstAndLastColumn>(rDropValidators);
    AddValidator<CantDropOnGirt>(rDropValidators);
    AddValidator<CantDropOnStud>(rDropValidators);
    AddValidator<CantDropOnOtherAccessory>(rDropValidators);
    AddValidator<CantDropOnSurfaceForbiddenZone>(rDropValidators);
    AddValidityAndDisplay(rWindow);
    // Of the builders here, only BuildWindow calls AddRendering, so the window row built through
    // it also gets a hole and a frame.
    AddRendering(rWindow);
    return rWindow;
  }
}
