using UnityEngine;
using Xunit;

public class SurfaceModeTests {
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
    string sOutput = oScene.Run("go roofleft 12 2");
    Assert.Contains("on RoofLeft, tools shown", sOutput);
    // Groups of 0.21 and 0.1 with a 0.02 gap: 0.33 wide, centred on the anchor.
    Assert.Contains("toolbar at -0.165, size 0.33: Roof at 0 (skylight vent) Ridge at 0.23 (ridgevent)", sOutput);
    // The 3 m skylight fits a 0.1 icon.
    Assert.Equal(0.1f / 3f, oScene.scene.iconsGroups.GetComponentInChildren<Accessory>().transform.lossyScale.y, 4);

    // A single-pitch roof has no ridge: the ridge group is empty and takes no slot.
    sOutput = oScene.Run("building pitch single", "tab");
    Assert.Contains("toolbar at -0.105, size 0.21: Roof at 0 (skylight vent)", sOutput);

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
    Vector3 f3Elsewhere = rViewPoint.position + Vector3.up * 2f;
    rCamera.position = f3Elsewhere;
    oScene.Run("frames 5");
    AssertNear(f3Elsewhere, rCamera.position);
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
