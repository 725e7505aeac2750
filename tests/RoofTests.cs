using UnityEngine;
using Xunit;

public class RoofTests {
  // The default building: width 12, slope 10, double pitch; 1 m roof panels.
  private static readonly float ms_fRidge = 6f / Mathf.Cos(10f * Mathf.Deg2Rad);

  [Fact]
  public void SkylightIsCentredOnAPanelCountedFromTheFarEndOnTheLeftRoof() {
    TestScene oScene = new TestScene();
    string sOutput = oScene.Run("building length 30.5", "edit roofright", "drop skylight 3.7 3", "drop skylight 0.3 3", "drop skylight 30.3 3",
      "edit roofleft", "drop skylight 3.7 3", "drop skylight 0.3 3");
    Assert.Contains("skylight1: dropped, on RoofRight at (3.5, 3) size 1 x 3, valid", sOutput);
    // Never on the first panel, nor on the last (cut) one or the one before it.
    TestScene.AssertAt(1.5f, 3f, oScene.Named("skylight2"));
    TestScene.AssertAt(28.5f, 3f, oScene.Named("skylight3"));
    // On the left roof the panels start at x = 30.5: centres at 30.5 - 26.5 and 30.5 - 28.5.
    TestScene.AssertAt(4f, 3f, oScene.Named("skylight4"));
    TestScene.AssertAt(2f, 3f, oScene.Named("skylight5"));
    Assert.Equal(2, oScene.scene.Surface(ESurface.RoofLeft).Accessories.GetAccessoryList().Count);

    // 1.5 m panels on a 31 m roof: its side stops at 28.5, where the panel before the last whole
    // one ends, not at 19, their count.
    oScene.scene.dimensions.roofPanelWidth = 1.5f;
    oScene.Run("building length 31", "edit roofright", "drop skylight 29 3");
    Assert.Equal(28f, oScene.Named("skylight6").transform.localPosition.x, 3);
  }

  [Fact]
  public void WithinAPanelOfTheSideIsRefusedMirroredOnTheLeftRoof() {
    TestScene oScene = new TestScene();
    // Its side snaps to 1 (x 1.5) on the right roof. On the left one the panels count from the far
    // end, so the sides keep 1.5 and 1.5 + 0.5 of cut panel: x 1.667 is refused, x 29 is not.
    oScene.Run("building length 30.5", "edit roofright", "drop vent 1.6 3", "edit roofleft", "drop vent 1.6 3", "drop vent 28.9 3");
    TestScene.AssertAt(1.5f, 3f, oScene.Named("vent1"));
    Assert.Equal(EDraggableObjectState.OnIcon, oScene.Named("vent2").draggableObject.DraggableObjectState);
    TestScene.AssertAt(29f, 3f, oScene.Named("vent3"));
  }

  [Fact]
  public void OverlappingTranslucentZonesCannotBothStay() {
    TestScene oScene = new TestScene();
    // One panel apart the skylights only touch, but each keeps a panel free on each side.
    string sOutput = oScene.Run("edit roofright", "drop skylight 5.5 3", "drop skylight 6.5 3", "drop skylight 7.5 3", "move skylight3 6.6 3");
    Assert.Contains("skylight2: refused, on its icon", sOutput);
    TestScene.AssertAt(7.5f, 3f, oScene.Named("skylight3"));
    Rect oZone = WallFrames.Instance.GetSurfaceForbiddenZones(oScene.scene.Surface(ESurface.RoofRight)).ForbiddenZonesList[0].RectangleBounds;
    Assert.Equal(2.98f, oZone.width, 3);
    Assert.Equal(2.98f, oZone.height, 3);
  }

  [Fact]
  public void RidgeVentSnapsOntoTheRidgeAndIsListedOnBothRoofs() {
    TestScene oScene = new TestScene();
    BuildingSurface rLeft = oScene.scene.Surface(ESurface.RoofLeft);
    BuildingSurface rRight = oScene.scene.Surface(ESurface.RoofRight);
    string sOutput = oScene.Run("edit roofleft", "drop ridgevent 10 5.3", "drop ridgevent 20 4.9");
    Accessory rVent = oScene.Named("ridgevent1");
    TestScene.AssertAt(10f, ms_fRidge, rVent);
    Assert.Contains("ridgevent2: refused, on its icon", sOutput);
    // Along the ridge, level, its z pointing down.
    Transform rPole = rLeft.RidgePole.transform;
    Assert.True(Vector3.Angle(rPole.right, rVent.transform.right) < 0.01f);
    Assert.True(Vector3.Angle(Vector3.down, rVent.transform.forward) < 0.01f);
    Assert.Equal(new[] { rLeft, rRight }, rVent.Surfaces);

    // Moved from the right roof, it leaves both lists and comes back to both, once.
    oScene.Run("edit roofright", "move ridgevent1 20 6.5");
    Assert.Single(rLeft.Accessories.GetAccessoryList());
    Assert.Single(rRight.Accessories.GetAccessoryList());
    Vector3 f3OnLeft = rLeft.Origin.InverseTransformPoint(rVent.transform.position);
    Assert.Equal(oScene.scene.dimensions.Length - 20f, f3OnLeft.x, 2);
    Assert.Equal(ms_fRidge, f3OnLeft.y, 2);

    // Its zone is the roof below it; its own test pads its sides, so 0.1 apart is refused.
    Accessory rSkylight = oScene.Hold("skylight", 20.3f, 4.2f);
    Assert.False(rSkylight.GetComponent<CantDropOnSurfaceForbiddenZone>().IsPlacementValid(rRight));
    oScene.MoveHeld(rSkylight, 20.3f, 3.9f);
    Assert.True(rSkylight.GetComponent<CantDropOnSurfaceForbiddenZone>().IsPlacementValid(rRight));
    Accessory rOther = oScene.Hold("ridgevent", 22.1f, 6f);
    Assert.True(rOther.GetComponent<CantDropOnOtherAccessory>().IsPlacementValid(rRight));
    Assert.False(rOther.GetComponent<CantDropOnSurfaceForbiddenZone>().IsPlacementValid(rRight));
    rRight.Accessories.RemoveAccessory(rVent);
    Assert.Empty(rLeft.Accessories.GetAccessoryList());
  }

  [Fact]
  public void TypedThirdsPositionLandsOnAThirdOfAPanel() {
    TestScene oScene = new TestScene();
    oScene.Run("building length 30.5", "edit roofright", "drop vent 10.2 3", "edit roofleft", "drop vent 10.2 3");
    SizeHandles rSizeHandles = oScene.scene.sizeHandles;
    Accessory rVent = oScene.Named("vent2");
    rSizeHandles.Select(rVent);
    // Measured from the front, where the left roof's x ends: its side at 7, its centre at 30.5 - 7 - 0.5.
    Assert.True(rSizeHandles.SetThirdsPosition(7.1f));
    TestScene.AssertAt(23f, 3f, rVent);
    // Within a panel of the side it is refused and stays.
    Assert.False(rSizeHandles.SetThirdsPosition(0.2f));
    TestScene.AssertAt(23f, 3f, rVent);
    rSizeHandles.Select(oScene.Named("vent1"));
    Assert.True(rSizeHandles.SetThirdsPosition(7.4f));
    TestScene.AssertAt(7.833f, 3f, oScene.Named("vent1"));
    Assert.Contains("error: thirds: window1", oScene.Run("edit left", "drop window 3 1.7", "thirds window1 3"));
  }
}
