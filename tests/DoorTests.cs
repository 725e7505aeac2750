using UnityEngine;
using Xunit;

public class DoorTests {
  [Fact]
  public void DoorAcrossTwoBaysLandsAndReservesABandInEachArea() {
    TestScene oScene = new TestScene();
    string sOutput = oScene.Run("edit left", "drop door 6.05 1.9");
    Accessory rDoor = oScene.Named("door1");
    // On the wall the girt at 1.2 wins over the nearer ground; the centre snaps on the bay edge.
    TestScene.AssertAt(6f, 2.25f, rDoor);
    Assert.Contains("door1: dropped, on Left at (6, 2.25) size 3 x 2.1, bays [0 1], areas [0:1.2..2.3 0:2.4..3.5 1:1.2..2.3 1:2.4..3.5], valid", sOutput);
    // Each area holds the door's span padded by 0.1, trimmed to its own bay.
    BuildingSurface rLeft = oScene.scene.Surface(ESurface.Left);
    foreach (InterGirtsArea rArea in rDoor.draggingController.interGirtsAreasDraggingInfos.InterGirtsAreaList) {
      SnapAnchor rBand = rArea.GetAccessoryStud(rDoor).Anchor;
      bool bFirstBay = rArea.Bay == rLeft.Bays.BayList[0];
      Assert.Equal(bFirstBay ? 4.4f : 0f, rBand.Min, 3);
      Assert.Equal(bFirstBay ? 6f : 1.6f, rBand.Max, 3);
    }

    Assert.Contains("window1: refused", oScene.Run("drop window 7 2.9"));
    // Over the first column, as a window is.
    Assert.Contains("door2: refused", oScene.Run("drop door 0.5 1.5"));
    // Back on its icon it holds no band in the areas it last covered; its check still answers.
    Accessory rRefused = oScene.Named("door2");
    Assert.Null(Record.Exception(() => rRefused.GetComponent<CantDropOnSurfaceStuds>().IsPlacementValid(rLeft)));
    Assert.Equal(EDraggableObjectState.OnIcon, oScene.Named("window1").draggableObject.DraggableObjectState);
    Accessory rWindow = oScene.Hold("window", 7f, 2.9f);
    Assert.False(rWindow.GetComponent<CantDropOnStud>().IsPlacementValid(rLeft));
    oScene.MoveHeld(rWindow, 9f, 2.9f);
    Assert.True(rWindow.IsPlacementValid(rLeft));
  }

  [Fact]
  public void DoorSnapsOnABayCentreOrEdgeOrBesideAStud() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop window 15 1.7");
    // The window's band ends at 15.7; the door's padded left edge comes against it.
    Accessory rDoor = oScene.Hold("door", 17.25f, 2f);
    SurfaceStudsDraggingInfos rStuds = rDoor.GetComponent<SurfaceStudsDraggingInfos>();
    Assert.Equal(17.3f, rDoor.transform.localPosition.x, 3);
    Assert.False(rStuds.SnappedOnCenter);
    Assert.True(rDoor.IsPlacementValid(oScene.scene.Surface(ESurface.Left)));
    oScene.MoveHeld(rDoor, 16.9f, 2f);
    Assert.False(rDoor.GetComponent<CantDropOnSurfaceStuds>().IsPlacementValid(oScene.scene.Surface(ESurface.Left)));
    oScene.MoveHeld(rDoor, 20.95f, 2f);
    Assert.Equal(21f, rDoor.transform.localPosition.x, 3);
    Assert.True(rStuds.SnappedOnCenter);
    oScene.MoveHeld(rDoor, 11.92f, 2f);
    Assert.Equal(12f, rDoor.transform.localPosition.x, 3);
    Assert.True(rStuds.SnappedOnCenter);
  }

  [Fact]
  public void BaysAndAreasSelectedInAllAndHorizontalMode() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left");
    Accessory rDoor = oScene.Hold("door", 4.45f, 2.25f);
    BaysDraggingInfos rBays = rDoor.GetComponent<BaysDraggingInfos>();
    InterGirtsAreasDraggingInfos rAreas = rDoor.GetComponent<InterGirtsAreasDraggingInfos>();
    // The door ends at 5.95, but its padding reaches the next bay.
    Assert.Equal(2, rBays.Bays.Count);
    oScene.MoveHeld(rDoor, 4.35f, 2.25f);
    Assert.Single(rBays.Bays);
    oScene.MoveHeld(rDoor, 6f, 2.25f);
    // All: the areas the door's height meets, in the bays it covers; every area of those bays; the
    // areas at its height in every bay.
    Assert.Equal(4, rAreas.InterGirtsAreaList.Count);
    Assert.Equal(10, rAreas.BaysInterGirtsAreaList.Count);
    Assert.Equal(8, rAreas.HorizontalInterGirtsAreaList.Count);
    // Horizontal: only the area at the door's centre height.
    rAreas.interGirtsAreasSelectionMode = EInterGirtsAreasSelectionMode.Horizontal;
    oScene.MoveHeld(rDoor, 6f, 2.25f);
    Assert.Equal(2, rAreas.InterGirtsAreaList.Count);
    Assert.Equal(10, rAreas.BaysInterGirtsAreaList.Count);
    Assert.Equal(4, rAreas.HorizontalInterGirtsAreaList.Count);
    Assert.All(rAreas.InterGirtsAreaList, rArea => Assert.Equal(1.2f, rArea.Bottom, 3));
  }

  [Fact]
  public void StandardGirtSnapOnWallsAndRoofs() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left");
    // Wall: the girt at 3.6 would put the top over the 5 m wall, so 2.4 is the highest.
    Accessory rDoor = oScene.Hold("door", 15f, 4.7f);
    Assert.Equal(3.45f, rDoor.transform.localPosition.y, 3);
    // No girt leaves room for a 4 m door: the ground.
    rDoor.size.Height = 4f;
    oScene.MoveHeld(rDoor, 15f, 3f);
    Assert.Equal(2f, rDoor.transform.localPosition.y, 3);

    // Roof: of 0, 1.5 and 3 (4.5 is too high) the lowest and highest go.
    oScene.Run("edit roofleft");
    rDoor = oScene.Hold("door", 15f, 1.1f);
    Assert.Equal(2.55f, rDoor.transform.localPosition.y, 3);
    oScene.MoveHeld(rDoor, 15f, 4.1f);
    Assert.Equal(2.55f, rDoor.transform.localPosition.y, 3);
    // Only 0 and 1.5 fit a 4 m door: both stay.
    rDoor.size.Height = 4f;
    oScene.MoveHeld(rDoor, 15f, 2.1f);
    Assert.Equal(2f, rDoor.transform.localPosition.y, 3);
  }

  [Fact]
  public void WidthBoundsReadTheWholeOutlineAtBottomAndTop() {
    TestScene oScene = new TestScene();
    oScene.Run("edit front");
    Accessory rDoor = oScene.Hold("door", 6f, 2f);
    rDoor.size.Height = 1f;
    rDoor.transform.localPosition = new Vector3(6f, 5f, 0f);
    float fLeft, fRight;
    HandleDraggingConstraint_SnapOnSurfaceStuds.GetWidthBounds(rDoor, oScene.scene.Surface(ESurface.Front), out fLeft, out fRight);
    // The gable rises 6 tan 10° over 6 m; at the top, 5.5, the outline is 0.5 above the eave.
    float fInset = 0.5f / Mathf.Tan(10f * Mathf.Deg2Rad);
    Assert.Equal(fInset, fLeft, 3);
    Assert.Equal(12f - fInset, fRight, 3);
  }
}
