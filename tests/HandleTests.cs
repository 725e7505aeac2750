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
    // Around its centre in a 6 m bay, the window keeps off the columns by the zone's thickness.
    Assert.Equal(5.6f, rWindow.size.Width, 3);
    oScene.Run("size window1 width 1.2", "position window1 x 0", "position window1 y 0");
    TestScene.AssertAt(0.8f, 1.7f, rWindow);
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
    // Another accessory's zone in the same band bounds the top.
    oScene.Run("drop window 9 1.7", "handle window1 top 3 2.6");
    Assert.Equal(2.2f, rWindow.transform.localPosition.y + rWindow.size.Extent.y, 3);
  }
}
