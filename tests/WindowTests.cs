using System.Linq;
using UnityEngine;
using Xunit;

public class WindowTests {
  [Fact]
  public void WindowDroppedNearAGirtSnapsAndHangsOnIt() {
    TestScene oScene = new TestScene();
    string sOutput = oScene.Run("edit left", "drop window 3.08 1.66");
    Accessory rWindow = oScene.Named("window1");
    // The bottom sits on the girt topped at 1.2, and the centre on the bay's middle.
    TestScene.AssertAt(3f, 1.7f, rWindow);
    Assert.Equal(EDraggableObjectState.OnSurface, rWindow.draggableObject.DraggableObjectState);
    BuildingSurface rLeft = oScene.scene.Surface(ESurface.Left);
    Assert.Contains(rWindow, rLeft.Accessories.GetAccessoryList());
    Girt rGirt = WallFrames.Instance.GetGirts(rLeft, rLeft.Bays.BayList[0]).GirtList.Single(rItem => rItem.AttachedAccessories.Contains(rWindow));
    Assert.Equal(1.2f, rGirt.Anchor.Max, 3);
    Assert.Contains("window1: dropped, on Left at (3, 1.7) size 1.2 x 1, bay 0, area 1.2..2.3, girts [1.2], valid", sOutput);
  }

  [Fact]
  public void RefusedDropsGoBack() {
    TestScene oScene = new TestScene();
    oScene.Run("brace 1", "edit right", "drop window 9 1.7");
    Assert.Equal(EDraggableObjectState.OnIcon, oScene.Named("window1").draggableObject.DraggableObjectState);
    oScene.Run("drop window 0.5 1.7");
    Assert.Equal(EDraggableObjectState.OnIcon, oScene.Named("window2").draggableObject.DraggableObjectState);

    oScene.Run("drop window 3 1.7", "drop window 15 1.7", "move window4 3.3 1.7");
    Accessory rMoved = oScene.Named("window4");
    // Over another window the moved one goes back to where it stood.
    TestScene.AssertAt(15f, 1.7f, rMoved);
    Assert.Equal(2, oScene.scene.Surface(ESurface.Right).Accessories.GetAccessoryList().Count);
  }

  [Fact]
  public void ABuildingChangeRemovesTheAccessories() {
    TestScene oScene = new TestScene();
    // Set to what it is already, nothing changes.
    oScene.Run("edit left", "drop window 3 1.7", "building width 12", "unbrace 1");
    Assert.True(oScene.scene.accessories[0] != null);
    oScene.Run("building width 16");
    Assert.True(oScene.scene.accessories[0] == null);
    Assert.Empty(oScene.scene.Surface(ESurface.Left).Accessories.GetAccessoryList());
  }

  [Fact]
  public void EachValidatorRefuses() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop window 3 1.7");
    BuildingSurface rLeft = oScene.scene.Surface(ESurface.Left);
    Accessory rHeld = oScene.Hold("window", 3.2f, 1.7f);
    Assert.False(rHeld.GetComponent<CantDropOnStud>().IsPlacementValid(rLeft));
    Assert.False(rHeld.GetComponent<CantDropOnOtherAccessory>().IsPlacementValid(rLeft));
    Assert.False(rHeld.GetComponent<CantDropOnSurfaceForbiddenZone>().IsPlacementValid(rLeft));
    Assert.True(rHeld.GetComponent<CantDropOnGirt>().IsPlacementValid(rLeft));
    oScene.MoveHeld(rHeld, 9f, 2f);
    Assert.False(rHeld.GetComponent<CantDropOnGirt>().IsPlacementValid(rLeft));
    Assert.True(rHeld.GetComponent<CantDropOnStud>().IsPlacementValid(rLeft));
    Assert.True(rHeld.GetComponent<CantDropOnSurfaceForbiddenZone>().IsPlacementValid(rLeft));
  }

  [Fact]
  public void EnterAndExitModes() {
    TestScene oScene = new TestScene();
    oScene.Run("edit front");
    SurfaceDraggingInfos rInfos = oScene.Hold("window", 3f, 1.7f).draggingController.surfaceDraggingInfos;
    Assert.True(rInfos.IsOnSurface);
    // Centre out, some vertices in: still on the surface until all are out.
    oScene.MoveHeld(rInfos.GetComponent<Accessory>(), -0.3f, 2.5f);
    Assert.True(rInfos.IsOnSurface);
    oScene.MoveHeld(rInfos.GetComponent<Accessory>(), -1f, 2.5f);
    Assert.False(rInfos.IsOnSurface);

    rInfos.enterAndExitMode = SurfaceDraggingInfos.EEnterAndExitSurfaceMode.EnterWhenCenterInExitWhenCenterOut;
    oScene.MoveHeld(rInfos.GetComponent<Accessory>(), 0.2f, 2.5f);
    Assert.True(rInfos.IsOnSurface);
    oScene.MoveHeld(rInfos.GetComponent<Accessory>(), -0.2f, 2.5f);
    Assert.False(rInfos.IsOnSurface);

    rInfos.enterAndExitMode = SurfaceDraggingInfos.EEnterAndExitSurfaceMode.EnterWhenAllVertexInExitWhenAtLeastOneVertexOut;
    oScene.MoveHeld(rInfos.GetComponent<Accessory>(), 0.4f, 2.5f);
    Assert.False(rInfos.IsOnSurface);
    oScene.MoveHeld(rInfos.GetComponent<Accessory>(), 3f, 2.5f);
    Assert.True(rInfos.IsOnSurface);

    rInfos.enterAndExitMode = SurfaceDraggingInfos.EEnterAndExitSurfaceMode.AllwaysIn;
    oScene.MoveHeld(rInfos.GetComponent<Accessory>(), -5f, 2.5f);
    Assert.True(rInfos.IsOnSurface);
  }

  [Fact]
  public void GirtSnapTakesTheSmallestMovement() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left");
    // Area 1.2..2.3: its middle is 0.04 below, the girt at 2.3 is 0.01 above the window's top.
    Accessory rWindow = oScene.Hold("window", 3f, 1.79f);
    Assert.Equal(1.8f, rWindow.transform.localPosition.y, 3);
    Assert.False(rWindow.GetComponent<GirtDraggingInfos>().SnappedOnCenter);
    // Nearer the middle than any girt: the centre wins.
    oScene.MoveHeld(rWindow, 3f, 1.73f);
    Assert.Equal(1.75f, rWindow.transform.localPosition.y, 3);
    Assert.True(rWindow.GetComponent<GirtDraggingInfos>().SnappedOnCenter);
    // The zone of another window below: the bottom sits on its top, out of reach of the girts and
    // the middle. One beside it, in another bay, does not count, though its top is nearer.
    oScene.MoveHeld(rWindow, 3f, 2.9f);
    oScene.Run("drop window 3.2 1.7", "drop window 9 1.76");
    oScene.MoveHeld(rWindow, 3f, 2.77f);
    Assert.Equal(2.7f, rWindow.transform.localPosition.y, 3);
  }

  [Fact]
  public void StudSnapChoosesBetweenCentreAndStuds() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop window 1.5 1.7");
    float fStudRight = oScene.Named("window1").transform.localPosition.x + 0.6f + 0.1f;
    // Beside the other window's band, out of reach of the bay's middle at 3.
    Accessory rWindow = oScene.Hold("window", fStudRight + 0.68f, 1.7f);
    Assert.Equal(fStudRight + 0.7f, rWindow.transform.localPosition.x, 2);
    Assert.False(rWindow.GetComponent<StudDraggingInfos>().SnappedOnCenter);
    oScene.MoveHeld(rWindow, 3.05f, 1.7f);
    Assert.Equal(3f, rWindow.transform.localPosition.x, 3);
    Assert.True(rWindow.GetComponent<StudDraggingInfos>().SnappedOnCenter);
  }
}
