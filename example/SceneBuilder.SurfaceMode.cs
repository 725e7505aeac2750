// The scene's surface mode part: the toolbar of accessory icons and its tab, the accessory tools,
// the camera manager, and the view point that frames the edited surface and pans over it.
using System.Collections.Generic;
using UnityEngine;

public partial class Scene {
  public AccessoryIconsGroups iconsGroups;
  public TabContent tabContent;
  public SurfaceAccessoryTools accessoryTools;
  public SurfaceViewPointController viewPointController;
  public SurfaceViewPointDraggingMover viewPointMover;
}

public static partial class SceneBuilder {
  // The toolbar's groups: a name, then the prefabs' names.
  private static readonly string[][] ms_sWallGroups = { new[] { "Openings", "window", "windowrow", "door" } };
  private static readonly string[][] ms_sRoofGroups = { new[] { "Roof", "skylight", "vent" }, new[] { "Ridge", "ridgevent" } };
  // The view point of the first surface: square in front of its centre, this far.
  private const float mc_fViewDistance = 6f;

  /// <summary>
  /// Each part is wired while its object is inactive, so its Awake finds its fields set.
  /// </summary>
  private static void BuildSurfaceMode(Scene a_oScene) {
    a_oScene.camera.gameObject.AddComponent<CameraManager>();
    a_oScene.accessoryTools = Add<SurfaceAccessoryTools>("SurfaceAccessoryTools");

    // The toolbar lies low in the view, a metre before the camera.
    GameObject oAnchor = SurfaceModeChild(a_oScene.camera.transform, "AccessoryIconsGroupsAnchor");
    oAnchor.SetActive(false);
    oAnchor.transform.localPosition = new Vector3(0f, -0.4f, 1f);
    AccessoryIconsGroups rGroups = SurfaceModeChild(oAnchor.transform, "AccessoryIconsGroups").AddComponent<AccessoryIconsGroups>();
    rGroups.iconsGroupModel = SurfaceModeChild(rGroups.transform, "IconsGroupModel").AddComponent<AccessoryIconsGroup>();
    rGroups.wallAccessoryGroups = AccessoryGroups(a_oScene, ms_sWallGroups);
    rGroups.roofAccessoryGroups = AccessoryGroups(a_oScene, ms_sRoofGroups);
    AccessoryIconsGroupsAnchor rAnchor = oAnchor.AddComponent<AccessoryIconsGroupsAnchor>();
    rAnchor.accessoryIconsGroups = rGroups;
    rAnchor.tabContent = Add<TabContent>("AccessoriesTab");
    oAnchor.SetActive(true);
    a_oScene.iconsGroups = rGroups;
    a_oScene.tabContent = rAnchor.tabContent;

    BuildingSurface rFirstSurface = a_oScene.Surface(ESurface.Left);
    Transform rPlane = rFirstSurface.Polygon.polygonXYPlaneTransform;
    GameObject oViewPoint = new GameObject("SurfaceViewPoint");
    oViewPoint.SetActive(false);
    oViewPoint.transform.position = rPlane.TransformPoint(new Vector3(0f, 0f, -mc_fViewDistance));
    oViewPoint.transform.rotation = rPlane.rotation;
    SurfaceViewPointController rController = oViewPoint.AddComponent<SurfaceViewPointController>();
    rController.Surface = rFirstSurface;
    rController.surfaceCameraViewPoint = SurfaceModeChild(oViewPoint.transform, "CameraViewPoint").AddComponent<CameraViewPoint>();
    oViewPoint.SetActive(true);
    a_oScene.viewPointController = rController;

    GameObject oPan = new GameObject("SurfaceViewPointDraggingMover");
    oPan.SetActive(false);
    SurfaceViewPointDraggingMover rMover = oPan.AddComponent<SurfaceViewPointDraggingMover>();
    rMover.draggingHandle = oPan.AddComponent<gkDraggingHandle>();
    rMover.cameraComponent = a_oScene.camera;
    rMover.draggedTransform = rController.surfaceCameraViewPoint.transform;
    rMover.surfaceViewPointController = rController;
    oPan.SetActive(true);
    a_oScene.viewPointMover = rMover;
  }

  private static GameObject SurfaceModeChild(Transform a_rParent, string a_sName) {
    GameObject oChild = new GameObject(a_sName);
    oChild.transform.parent = a_rParent;
    oChild.transform.localPosition = Vector3.zero;
    oChild.transform.localRotation = Quaternion.identity;
    return oChild;
  }

  private static List<AccessoryGroup> AccessoryGroups(Scene a_oScene, string[][] a_sGroups) {
    List<AccessoryGroup> oGroups = new List<AccessoryGroup>();
    foreach (string[] sGroup in a_sGroups) {
      AccessoryGroup oGroup = new AccessoryGroup();
      oGroup.groupName = sGroup[0];
      for (int i = 1; i < sGroup.Length; ++i) {
        oGroup.accessoryPrefabs.Add(a_oScene.prefabs[sGroup[i]]);
      }
      oGroups.Add(oGroup);
    }
    return oGroups;
  }
}
