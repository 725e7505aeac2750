using UnityEngine;
using Xunit;

public class HandleTests {
  [Fact]
  public void HandlesStopAtGirtsAndBands() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop window 3 1.7", "handle window1 top 3 2.6");
    Accessory rWindow = oScene.Named("window1");
    // The top stops under the girt at 2.3; the bottom stays on the girt at 1.2.
    Assert.Equal(1.1f, rWindow.size.Height, 3);
    TestScene.AssertAt(3f, 1.75f, rWindow);
    oScene.Run("drop window 4.9 1.75", "handle window1 right 4.5 1.75");
    // The neighbour's band starts at 4.2; the right side keeps the zone's thickness from it.
    Assert.Equal(4.1f, rWindow.transform.localPosition.x + rWindow.size.Extent.x, 3);
    Assert.Equal(2.4f, rWindow.transform.localPosition.x - rWindow.size.Extent.x, 3);
  }

  [Fact]
  public void TypedDimensionsAreConstrained() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop window 3 1.7", "size window1 width 9");
    Accessory rWindow = oScene.Named("window1");
    // Within the window type's 0.6 to 3 first.
    Assert.Equal(3f, rWindow.size.Width, 3);
    oScene.Run("size window1 width 0.3");
    Assert.Equal(0.6f, rWindow.size.Width, 3);
    oScene.Run("size window1 width 1.2", "position window1 x 0", "position window1 y 0");
    TestScene.AssertAt(0.8f, 1.7f, rWindow);
    // Around its centre, the window keeps off the column by the zone's thickness.
    oScene.Run("size window1 width 3");
    Assert.Equal(1.2f, rWindow.size.Width, 3);
    oScene.Run("position window1 y 5");
    // Moved up, the top stays under the girt at 2.3.
    TestScene.AssertAt(0.8f, 1.8f, rWindow);
  }

  [Fact]
  public void DoorWidthsAndHeightsArePairedAndTheTopStaysUnderTheGutter() {
    TestScene oScene = new TestScene();
    oScene.Run("edit right", "drop door 6 1.9", "size door1 width 4");
    Accessory rDoor = oScene.Named("door1");
    Assert.Equal(2.4f, rDoor.size.Height, 3);
    oScene.Run("size door1 height 2.05");
    Assert.Equal(2f, rDoor.size.Width, 3);
    // Across bays the top is held on the surface: under the gutter, 0.2 below the 5 m eave.
    oScene.Run("handle door1 top 6 5.5");
    Assert.Equal(4.8f, rDoor.transform.localPosition.y + rDoor.size.Extent.y, 3);
    Assert.Equal(1.2f, rDoor.transform.localPosition.y - rDoor.size.Extent.y, 3);
  }

  [Fact]
  public void HandleBoundsAndSnaps() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop window 3 1.7", "handle window1 left 3 1.7", "handle window1 left -1 1.7");
    Accessory rWindow = oScene.Named("window1");
    // The end column, with the zone's thickness.
    Assert.Equal(0.2f, rWindow.transform.localPosition.x - rWindow.size.Extent.x, 3);
    // Within the snap distance of the girt at 2.3, the top snaps onto it.
    oScene.Run("handle window1 top 3 2.25");
    Assert.Equal(2.3f, rWindow.transform.localPosition.y + rWindow.size.Extent.y, 3);
    oScene.Run("handle window1 top 3 2.05");
    Assert.Equal(2.05f, rWindow.transform.localPosition.y + rWindow.size.Extent.y, 2);
    // Another accessory's zone, in another bay, does not bound the top: the girt does.
    oScene.Run("drop window 9 1.7", "handle window1 top 3 2.6");
    Assert.Equal(2.3f, rWindow.transform.localPosition.y + rWindow.size.Extent.y, 3);
  }

  [Fact]
  public void DoorSideHandlesStayOnTheWallAndOffOtherBands() {
    TestScene oScene = new TestScene();
    oScene.Run("edit right", "drop door 9 1.6", "handle door1 left -2 2");
    Accessory rDoor = oScene.Named("door1");
    // The first column, with the zone's thickness; the right side stays.
    Assert.Equal(0.2f, rDoor.transform.localPosition.x - rDoor.size.Extent.x, 3);
    Assert.Equal(10.5f, rDoor.transform.localPosition.x + rDoor.size.Extent.x, 3);
    // door2's band starts at 17.4, in a bay door1 does not cover yet.
    oScene.Run("drop door 19 1.6", "handle door1 right 22 2");
    Assert.Equal(17.3f, rDoor.transform.localPosition.x + rDoor.size.Extent.x, 3);
    Assert.True(rDoor.IsPlacementValid(oScene.scene.Surface(ESurface.Right)));
  }

  [Fact]
  public void DoorBottomHandleSnapsOnAStandardHeightAndKeepsTheTop() {
    TestScene oScene = new TestScene();
    oScene.Run("edit right", "drop door 9 1.6", "handle door1 right 22 2", "handle door1 bottom 9 2.2");
    Accessory rDoor = oScene.Named("door1");
    Assert.Equal(2.4f, rDoor.transform.localPosition.y - rDoor.size.Extent.y, 3);
    Assert.Equal(3.3f, rDoor.transform.localPosition.y + rDoor.size.Extent.y, 3);
    // Not the ground while a girt fits; the width, not one of the paired standard ones, stays.
    oScene.Run("handle door1 bottom 9 0.3");
    Assert.Equal(1.2f, rDoor.transform.localPosition.y - rDoor.size.Extent.y, 3);
    Assert.Equal(3.3f, rDoor.transform.localPosition.y + rDoor.size.Extent.y, 3);
    Assert.Equal(14.5f, rDoor.size.Width, 3);
  }

  [Fact]
  public void OnlyZonesAboveOrBelowBoundADoorTop() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop window 3 3", "drop door 12 1.6", "handle door1 top 12 4.9");
    Accessory rDoor = oScene.Named("door1");
    // Under the gutter, 0.2 below the 5 m eave, not under the window's zone in another bay.
    Assert.Equal(4.8f, rDoor.transform.localPosition.y + rDoor.size.Extent.y, 3);
  }
}
