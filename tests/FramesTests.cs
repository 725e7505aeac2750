/*
 * Checks the wall frame model: the girts and inter-girt areas of each bay, the bands that
 * accessories reserve in an area, the forbidden zones of a surface, the snapping helpers that
 * girts and bands feed, and the lowering of a bay's outline under the gutter. Some tests call
 * WallFrames.Instance, SurfaceForbiddenZones, SnapUtility and ForbiddenSpaceUnderGutter directly,
 * others read the text that the "wallframes" command prints for a TestScene building. The helpers
 * below build bare accessories and compare anchor lists as flat min and max values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FramesTests {
  /// <summary>
  /// A bare accessory with no size or position is enough to key a band or a forbidden zone.
  /// </summary>
  private static Accessory NewAccessory(string a_sName) {
    return new GameObject(a_sName).AddComponent<Accessory>();
  }

  /// <summary>
  /// Flattens anchors in list order into min, max pairs, so anchors 3.5..4.5 and 0.5..1.5 become
  /// 3.5, 4.5, 0.5, 1.5.
  /// </summary>
  private static float[] Spans(IEnumerable<SnapAnchor> a_oAnchors) {
    return a_oAnchors.SelectMany(rAnchor => new[] { rAnchor.Min, rAnchor.Max }).ToArray();
  }

  /// <summary>
  /// Lengths are checked first, so a missing or extra value fails plainly; each value then matches
  /// to three decimals.
  /// </summary>
  private static void Equal(float[] a_fExpected, float[] a_fActual) {
    Assert.Equal(a_fExpected.Length, a_fActual.Length);
    for (int i = 0; i < a_fExpected.Length; ++i) {
      Assert.Equal(a_fExpected[i], a_fActual[i], 3);
    }
  }

  [Fact]
  public void WallAndGableEndWallFramesFollowTheBuilding() {
    TestScene oScene = new TestScene();
    // A 24 m long building with 3 bays gives bays 8 m wide, so bay 1 runs from x 8 to 16.
    oScene.Run("building width 12", "building length 24", "building height 6.5", "building slope 45", "building bays 3");
    BuildingSurface rLeft = oScene.scene.Surface(ESurface.Left);
    BuildingSurfaceBay rBay = rLeft.Bays.BayList[1];
    // Area 1 runs from 1.2 to 2.3; a band centred at 2 and 1.2 wide gives 1.4..2.6 in bay
    // coordinates, printed as the stud at x 9.4..10.6 once the bay's start at 8 is added.
    WallFrames.Instance.GetInterGirtsAreas(rLeft, rBay).InterGirtsAreaList[1].Attach(NewAccessory("door"), 2f, 1.2f);
    // Zones are given by centre and size: centre (20, 3) and size (2, 1) give x 19..21 and y
    // 2.5..3.5.
    WallFrames.Instance.AddForbiddenZone(rLeft, NewAccessory("window"), new Vector2(20f, 3f), new Vector2(2f, 1f));

    string[] sLeft = oScene.Run("wallframes left stud highlight surfaceForbiddenZone show girtZone hide").Split('\n');
    Assert.Equal("Left: SideWall 24 x 6.5, bays 3", sLeft[0].Trim());
    // Girts are 1.2 apart, and each area runs from one girt to 0.1 below the next; the last
    // reaches the 6.5 m wall top.
    Assert.Equal("bay 1 x 8..16: girts 1.2 2.4 3.6 4.8 6; areas 0..1.1 1.2..2.3 [door 1.4..2.6] 2.4..3.5 3.6..4.7 4.8..5.9 6..6.5", sLeft[2].Trim());
    Assert.Equal("zones: window x 19..21 y 2.5..3.5", sLeft[4].Trim());
    Assert.Contains("shown Stud 2 x 9.4..10.6 y 1.2..2.3 colour 1,0.922,0.016,1", sLeft);
    Assert.Contains("shown SurfaceForbiddenZone 1 x 19..21 y 2.5..3.5 colour 1,0,0,0.25", sLeft);
    // The line under the gutter sits 0.2 below the 6.5 m eave, at 6.3.
    Assert.Contains("shown UnderGutterLine 1 x 0..24 y 6.3..6.3 colour 1,0,0,1", sLeft);
    Assert.DoesNotContain(sLeft, s => s.StartsWith("shown GirtZone"));

    // The gable's girts stop under the eaves; its last area runs up to the peak.
    string sFront = oScene.Run("wallframes front panel hide override");
    // A 45 degree slope over half of the 12 m width adds 6 m, so the gable's last area ends at the
    // 12.5 m peak.
    Assert.Contains("bay 0 x 0..12: girts 1.2 2.4 3.6 4.8 6; areas 0..1.1 1.2..2.3 2.4..3.5 3.6..4.7 4.8..5.9 6..12.5\n", sFront.Replace("\r", ""));
    Assert.Contains("shown Girt 5 x 0..12 y 1.1..6 colour 0,1,1,1", sFront);
    Assert.DoesNotContain("PanelLine", sFront);

    // A single pitch roof leaves no RoofRight surface, and bad surface or display words are
    // reported as errors.
    Assert.Contains("error: wallframes: a single pitch roof has no RoofRight", oScene.Run("building pitch single", "wallframes roofright"));
    Assert.Contains("error: wallframes: 'roof' is not one of", oScene.Run("wallframes roof"));
    Assert.Contains("error: wallframes: 'dim' is not show, highlight or hide", oScene.Run("wallframes left girt dim"));
  }

  [Fact]
  public void SnapOntoValues() {
    float fSnapped;
    // The distance includes its end; a value out of reach comes back unchanged.
    Assert.True(SnapUtility.Snap(1f, 0.5f, 1.5f, out fSnapped));
    Assert.Equal(1.5f, fSnapped);
    Assert.False(SnapUtility.Snap(1f, 0.25f, 1.5f, out fSnapped));
    Assert.Equal(1f, fSnapped);

    // The targets are not sorted, so the nearest one in the allowed direction is found by value.
    List<float> oTargets = new List<float> { 2.4f, 1.2f };
    // 1.25 is 0.05 above 1.2: either direction or going down reaches it, but going up does not.
    Assert.True(SnapUtility.Snap(1.25f, 0.1f, oTargets, out fSnapped, ESnapMode.BiDirectionnal, 0f));
    Assert.Equal(1.2f, fSnapped);
    Assert.False(SnapUtility.Snap(1.25f, 0.1f, oTargets, out fSnapped, ESnapMode.Increasing, 0f));
    Assert.True(SnapUtility.Snap(1.25f, 0.1f, oTargets, out fSnapped, ESnapMode.Decreasing, 0f));
    // Going up from 2.35, the target 2.4 is chosen, while 1.2, though within the distance of 1,
    // lies behind.
    Assert.True(SnapUtility.Snap(2.35f, 1f, oTargets, out fSnapped, ESnapMode.Increasing, 0f));
    Assert.Equal(2.4f, fSnapped);
    // The tolerance lets a target lie a little behind in a directed mode, or a little too far.
    Assert.True(SnapUtility.Snap(1.205f, 0.1f, oTargets, out fSnapped, ESnapMode.Increasing, 0.01f));
    Assert.Equal(1.2f, fSnapped);
    // 1.305 is 0.105 from 1.2, just past the 0.1 distance; the 0.01 tolerance takes it in.
    Assert.False(SnapUtility.Snap(1.305f, 0.1f, oTargets, out fSnapped, ESnapMode.BiDirectionnal, 0f));
    Assert.True(SnapUtility.Snap(1.305f, 0.1f, oTargets, out fSnapped, ESnapMode.BiDirectionnal, 0.01f));
    // An anchor gives both its edges.
    Assert.True(SnapUtility.Snap(1.12f, 0.1f, new List<SnapAnchor> { new SnapAnchor(1.1f, 1.2f) }, out fSnapped, ESnapMode.BiDirectionnal, 0f));
    Assert.Equal(1.1f, fSnapped);
  }

  [Fact]
  public void SnapRangeByEitherEndWithinTheLimits() {
    List<SnapAnchor> oGirts = new List<SnapAnchor> { new SnapAnchor(1.1f, 1.2f), new SnapAnchor(2.3f, 2.4f) };
    SnapResult oResult, oLow, oHigh;

    // The low end sits on a girt, the high end hangs under the next one; the smaller move wins.
    Assert.True(SnapUtility.SnapRange(1.23f, 2.23f, 0.1f, oGirts, 0f, 5f, out oResult, out oLow, out oHigh));
    Assert.Equal(new object[] { ESnapType.SnapRangeMin, 0, -0.03f }, new object[] { oLow.snapType, oLow.anchorIndex, (float)System.Math.Round(oLow.snapMovement, 4) });
    Assert.Equal(new object[] { ESnapType.SnapRangeMax, 1, 0.07f }, new object[] { oHigh.snapType, oHigh.anchorIndex, (float)System.Math.Round(oHigh.snapMovement, 4) });
    Assert.Same(oLow, oResult);
    // Now the low end would move by -0.05 and the high end only by +0.02 onto 2.3, so the high end
    // wins.
    Assert.True(SnapUtility.SnapRange(1.25f, 2.28f, 0.1f, oGirts, 0f, 5f, out oResult, out oLow, out oHigh));
    Assert.Equal(ESnapType.SnapRangeMax, oResult.snapType);
    Assert.True(oResult.SnappedOnAnchor);

    // A snap that would leave the limits is not taken; the limit itself is snapped onto instead.
    Assert.True(SnapUtility.SnapRange(1.25f, 1.8f, 0.1f, oGirts, 1.22f, 5f, out oResult));
    Assert.Equal(ESnapType.SnapRangeMin, oResult.snapType);
    Assert.Equal(-1, oResult.anchorIndex);
    Assert.False(oResult.SnappedOnAnchor);
    Assert.Equal(-0.03f, oResult.snapMovement, 4);

    // Both ends lie 0.3 from the nearest girt edge, beyond the 0.1 distance, so nothing snaps.
    Assert.False(SnapUtility.SnapRange(1.5f, 2f, 0.1f, oGirts, 0f, 5f, out oResult));
    Assert.Equal(ESnapType.None, oResult.snapType);
  }

  [Fact]
  public void ForbiddenZoneAnchorsLeaveOutTheAskingAccessory() {
    Accessory rA = NewAccessory("a");
    Accessory rB = NewAccessory("b");
    SurfaceForbiddenZones oZones = new SurfaceForbiddenZones();
    oZones.AddForbiddenZone(rA, new Vector2(9f, 9f), new Vector2(1f, 1f));
    oZones.AddForbiddenZone(rA, new Vector2(2f, 1.5f), new Vector2(1f, 3f));
    oZones.AddForbiddenZone(rB, new Vector2(5f, 1f), new Vector2(2f, 1f));
    // rA's second zone replaced its first, so three adds leave only two zones.
    Assert.Equal(2, oZones.ForbiddenZonesList.Count);

    // Vertically, the zones above or below: those whose width span overlaps the accessory's.
    rA.size = rA.gameObject.AddComponent<AccessorySize>();
    rB.size = rB.gameObject.AddComponent<AccessorySize>();
    rA.transform.localPosition = new Vector3(5f, 5f, 0f);
    // rA's zone spans x 1.5..2.5 and y 0..3; with rB at 2.9 their widths overlap, and a step of
    // 0.1 to the right ends the overlap.
    rB.transform.localPosition = new Vector3(2.9f, 5f, 0f);
    Equal(new[] { 0.5f, 1.5f }, Spans(oZones.GetVerticalAnchors(rA)));
    Equal(new[] { 0f, 3f }, Spans(oZones.GetVerticalAnchors(rB)));
    // Of rB's zone edges 0.5 and 1.5, only 1.5 lies within 1..3.
    Equal(new[] { 1.5f }, oZones.GetVerticalValues(rA, 1f, 3f).ToArray());
    rB.transform.localPosition = new Vector3(3f, 5f, 0f);
    Assert.Empty(oZones.GetVerticalAnchors(rB));
    rB.transform.localPosition = new Vector3(2f, 5f, 0f);
    Equal(new[] { 0.9f, 3.1f }, Spans(oZones.GetHorizontalAnchors(rA, 3f, 0.1f)));

    TestScene oScene = new TestScene();
    BuildingSurfaceBay rBay = oScene.scene.Surface(ESurface.Left).Bays.BayList[1];
    // Bay 1 starts at x 6, so rA's zone at x 1.5..2.5 comes back in the bay's own coordinates.
    Equal(new[] { 1.5f - 6f, 2.5f - 6f }, Spans(oZones.GetHorizontalAnchors(rB, rBay, 0f)));

    // With rA's zone gone only rB's own remains, and rB never sees its own.
    oZones.RemoveForbiddenZone(rA);
    Assert.Empty(oZones.GetVerticalAnchors(rB));
  }

  [Fact]
  public void BandAttachedAndDetached() {
    TestScene oScene = new TestScene();
    BuildingSurface rLeft = oScene.scene.Surface(ESurface.Left);
    InterGirtsArea rArea = WallFrames.Instance.GetInterGirtsAreas(rLeft, rLeft.Bays.BayList[0]).InterGirtsAreaList[1];
    Accessory rA = NewAccessory("a");
    Accessory rB = NewAccessory("b");

    rArea.Attach(rA, 2f, 1.2f);
    rArea.Attach(rB, 4f, 1f);
    // Attaching rA again swaps its 2 ± 0.6 band for 1 ± 0.5 and moves it behind rB's 4 ± 0.5 band.
    rArea.Attach(rA, 1f, 1f);
    Equal(new[] { 3.5f, 4.5f, 0.5f, 1.5f }, Spans(rArea.Studs.Anchors));
    Stud rStud = rArea.GetAccessoryStud(rA);
    Assert.Same(rStud.Anchor, rArea.Studs.Anchors[1]);
    Assert.Equal(EStudType.Standard, rStud.StudType);

    rArea.Detach(rA);
    Assert.Null(rArea.GetAccessoryStud(rA));
    Assert.Equal(new[] { rB }, rArea.Studs.StudsList.Select(s => s.Accessory));
    Equal(new[] { 3.5f, 4.5f }, Spans(rArea.Studs.Anchors));
  }

  [Fact]
  public void OutlineLoweredAndRestoredUnderTheGutter() {
    TestScene oScene = new TestScene();
    // The dragger stays inactive; only its settings and ReinitializeInfos are used.
    GameObject oDragger = new GameObject("dragger");
    oDragger.SetActive(false);
    SurfaceDraggingInfos rDragger = oDragger.AddComponent<SurfaceDraggingInfos>();
    rDragger.enterAndExitMode = SurfaceDraggingInfos.EEnterAndExitSurfaceMode.AllwaysIn;

    rDragger.ReinitializeInfos(oScene.scene.Surface(ESurface.Left));
    BuildingSurfaceBay rBay = oScene.scene.Surface(ESurface.Left).Bays.BayList[0];
    // A copy of the outline is taken first so that its restoration can be compared afterwards.
    List<Vector2> oWhole = new List<Vector2>(rBay.Polygon.polygon2D.Vertices);
    SurfaceMinusForbiddenUnderGutterSpace rLowered = ForbiddenSpaceUnderGutter.BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(rBay, rDragger);
    // The outline's top drops from the 5 m eave by the 0.2 kept under the gutter; its bottom stays
    // on the ground.
    Assert.Equal(5f - 0.2f, rBay.Polygon.polygon2D.Vertices.Max(f2 => f2.y), 4);
    Assert.Equal(0f, rBay.Polygon.polygon2D.Vertices.Min(f2 => f2.y));
    // End takes the object that Begin returned and puts the bay's outline back as it was.
    ForbiddenSpaceUnderGutter.EndConstraintOnSurfaceMinusForbiddenUnderGutterSpace(rLowered);
    Assert.Equal(oWhole, rBay.Polygon.polygon2D.Vertices);

    // No gutter on an end wall, nor on the higher side wall of a single pitch; none when the
    // accessory allows the space.
    rDragger.ReinitializeInfos(oScene.scene.Surface(ESurface.Front));
    Assert.Null(ForbiddenSpaceUnderGutter.BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(rBay, rDragger));
    // With a single pitch the right side wall is the higher one and has no gutter, while the left
    // still has one.
    oScene.Run("building pitch single");
    rDragger.ReinitializeInfos(oScene.scene.Surface(ESurface.Right));
    Assert.Null(ForbiddenSpaceUnderGutter.BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(rBay, rDragger));
    rDragger.ReinitializeInfos(oScene.scene.Surface(ESurface.Left));
    rLowered = ForbiddenSpaceUnderGutter.BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(rBay, rDragger);
    Assert.NotNull(rLowered);
    ForbiddenSpaceUnderGutter.EndConstraintOnSurfaceMinusForbiddenUnderGutterSpace(rLowered);
    Assert.Equal(oWhole, rBay.Polygon.polygon2D.Vertices);
    rDragger.forbidSpaceUnderGutter = false;
    Assert.Null(ForbiddenSpaceUnderGutter.BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(rBay, rDragger));
  }
}
