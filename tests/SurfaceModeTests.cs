using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SurfaceModeTests {
  private static AccessoryGroup Group(string a_sName, params Accessory[] a_rPrefabs) {
    AccessoryGroup oGroup = new AccessoryGroup();
    oGroup.groupName = a_sName;
    oGroup.accessoryPrefabs.AddRange(a_rPrefabs);
    return oGroup;
  }

  /// <summary>
  /// Where the camera sees the surface through a viewport point, in metres from its bottom-left
  /// corner.
  /// </summary>
  private static Vector3 Seen(TestScene a_oScene, ESurface a_eSurface, float a_fX, float a_fY) {
    BuildingSurface rSurface = a_oScene.scene.Surface(a_eSurface);
    Vector3 f3Hit;
    rSurface.Polygon.RaycastPolygonPlane(a_oScene.scene.camera.ViewportPointToRay(new Vector2(a_fX, a_fY)), out f3Hit);
    return rSurface.Origin.InverseTransformPoint(f3Hit);
  }

  private static void AssertNear(Vector3 a_f3Expected, Vector3 a_f3Actual) {
    Assert.True((a_f3Expected - a_f3Actual).magnitude < 1e-3f, a_f3Expected + " != " + a_f3Actual);
  }

  [Fact]
  public void GoingToARoofLaysOutItsGroupsAndShowsTheTools() {
    TestScene oScene = new TestScene();
    Accessory rWindow = oScene.scene.prefabs["window"];
    Accessory rRidge = Object.Instantiate(rWindow, rWindow.transform.parent);
    rRidge.name = "ridge";
    rRidge.draggingController.snapOnRidgePole = rRidge.gameObject.AddComponent<DraggingConstraint_SnapAndParentOnRidgePole>();
    oScene.scene.iconsGroups.roofAccessoryGroups = new List<AccessoryGroup> { Group("A", rWindow, rWindow), Group("B", rRidge), Group("C", rWindow) };

    string sOutput = oScene.Run("go roofleft 12 2");
    Assert.Contains("on RoofLeft, tools shown", sOutput);
    // Groups of 0.21, 0.1 and 0.1 with 0.02 gaps: 0.45 wide, centred on the anchor.
    Assert.Contains("toolbar at -0.225, size 0.45: A at 0 (window window) B at 0.23 (ridge) C at 0.35 (window)", sOutput);
    Assert.Equal(0.1f / 1.2f, oScene.scene.iconsGroups.GetComponentInChildren<Accessory>().transform.lossyScale.x, 4);

    // A single-pitch roof has no ridge: the ridge group is empty and takes no slot.
    sOutput = oScene.Run("building pitch single", "tab");
    Assert.Contains("toolbar at -0.165, size 0.33: A at 0 (window window) C at 0.23 (window)", sOutput);

    sOutput = oScene.Run("leave");
    Assert.Contains("no surface, tools hidden\ntoolbar hidden", sOutput.Replace("\r", ""));
  }

  [Fact]
  public void AnotherSurfaceIsFramedAsTheFirst() {
    TestScene oScene = new TestScene();
    Transform rCamera = oScene.scene.camera.transform;
    Transform rViewPoint = oScene.scene.viewPointController.surfaceCameraViewPoint.transform;
    oScene.Run("go left 12 1");
    // The picking point is under the view's centre, six metres away, as the view point was set.
    AssertNear(new Vector3(12f, 1f, 0f), Seen(oScene, ESurface.Left, 0.5f, 0.5f));
    AssertNear(rViewPoint.position, rCamera.position);

    // Half way through the interpolation, the camera is half way.
    BuildingSurface rRoof = oScene.scene.Surface(ESurface.RoofRight);
    Vector3 f3From = rCamera.position;
    oScene.scene.viewPointController.GoToSurface(rRoof, 0.5f, rRoof.Origin.TransformPoint(new Vector3(9f, 3f, 0f)));
    for (int i = 0; i < 5; ++i) {
      EngineHost.RunFrame(0.05f);
    }
    AssertNear(Vector3.Lerp(f3From, rViewPoint.position, 0.5f), rCamera.position);
    oScene.Run("frames 10");
    AssertNear(new Vector3(9f, 3f, 0f), Seen(oScene, ESurface.RoofRight, 0.5f, 0.5f));
    Transform rPlane = rRoof.Polygon.polygonXYPlaneTransform;
    Assert.Equal(-6f, rPlane.InverseTransformPoint(rCamera.position).z, 3);
    Assert.True(Quaternion.Inverse(rPlane.rotation) * rCamera.rotation == Quaternion.identity);

    // Once there, the camera stays where another puts it until the view point moves.
    oScene.Run("edit front");
    Assert.True((rCamera.position - rViewPoint.position).magnitude > 1f);
  }

  [Fact]
  public void DraggingPansWithThePointerWithinTheSafeZone() {
    TestScene oScene = new TestScene();
    oScene.Run("go left 12 1");
    Vector3 f3Centre = Seen(oScene, ESurface.Left, 0.5f, 0.5f);
    oScene.Run("pan 400 -100");
    // The surface followed the pointer: a quarter of the width right, a ninth of the height down.
    AssertNear(f3Centre, Seen(oScene, ESurface.Left, 0.75f, 0.5f - 1f / 9f));

    // Dragged far, the safe zone's corner stops on the surface's corner.
    oScene.Run("pan 5000 5000");
    AssertNear(new Vector3(0f, 0f, 0f), Seen(oScene, ESurface.Left, 0.125f, 0.425f));
    oScene.Run("pan -5000 -5000");
    AssertNear(new Vector3(24f, 5f, 0f), Seen(oScene, ESurface.Left, 0.875f, 0.875f));
  }
}
