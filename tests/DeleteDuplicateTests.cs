/*
 * Drives a fresh TestScene through text commands to check that delete mode removes the touched
 * window on the edited surface, that duplicate mode makes a dragged copy of it, and that the two
 * modes exclude each other while the mode buttons show, hide and recolour to match. Order matters:
 * a mode is pressed on, then an accessory is touched, then the action button is pressed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeleteDuplicateTests {
  [Fact]
  public void DeletingTheTouchedWindowFreesItsPlace() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop window 3 1.7", "drop window 9 1.7");
    Accessory rWindow = oScene.Named("window1");
    BuildingSurface rLeft = oScene.scene.Surface(ESurface.Left);
    string sOutput = oScene.Run("press deleteon", "touch window1", "press delete");
    Assert.Contains("accessories: window2\n", sOutput.Replace("\r", ""));
    // Unity's overloaded equality makes a destroyed component compare equal to null, so this
    // checks that the window object was destroyed, not that the reference was cleared.
    Assert.True(rWindow == null);
    Assert.Single(rLeft.Accessories.GetAccessoryList());
    // window1 at x 3 lay in the first bay, so no girt there may still list an attached accessory
    // once it is gone.
    Assert.DoesNotContain(WallFrames.Instance.GetGirts(rLeft, rLeft.Bays.BayList[0]).GirtList, rGirt => rGirt.AttachedAccessories.Count > 0);
    // Its forbidden zones went with it: a new window takes its place.
    Assert.Contains("window3: dropped, on Left at (3, 1.7)", oScene.Run("drop window 3 1.7"));
  }

  [Fact]
  public void DuplicatingDragsACopyPlacedBesideTheSource() {
    TestScene oScene = new TestScene();
    // A window row is not counted as a window in the names.
    oScene.Run("edit left", "drop windowrow 21 1.7", "drop window 3 1.7");
    Accessory rSource = oScene.Named("window1");
    // The width is changed before duplicating so that the copy's 1.5 proves it takes the source's
    // size rather than the type's own.
    rSource.size.Width = 1.5f;
    oScene.Run("press duplicateon", "touch window1", "press duplicate");
    Accessory rCopy = oScene.Named("window2");
    Assert.True(rCopy.draggableObject.draggingHandle.IsDragging);
    Assert.False(rCopy.duplicatedAccessoryState.FirstOrderDuplicate);
    Assert.Equal(1.5f, rCopy.size.Width);
    // "place" drops the copy that is still being dragged, here at x 15, which the listing shows in
    // bay 2.
    string sOutput = oScene.Run("place 15 1.7", "list");
    Assert.Contains("window1: on Left at (3, 1.7) size 1.5 x 1", sOutput);
    Assert.Contains("window2: on Left at (15, 1.7) size 1.5 x 1, bay 2", sOutput);
    // Three accessories: the window row, window1 and its copy.
    Assert.Equal(3, oScene.scene.Surface(ESurface.Left).Accessories.GetAccessoryList().Count);
  }

  [Fact]
  public void ModesExcludeEachOtherAndButtonsFollow() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop window 3 1.7", "touch window1");
    gkVertexColor rDeleteOn = oScene.scene.modeButtons["deleteon"].GetComponent<gkVertexColor>();
    gkVertexColor rDuplicateOn = oScene.scene.modeButtons["duplicateon"].GetComponent<gkVertexColor>();
    oScene.Run("press deleteon");
    // Blue marks the active mode's on button; cyan, seen below, marks an inactive one.
    Assert.Equal(Color.blue, rDeleteOn.VertexColor);
    string sOutput = oScene.Run("press duplicateon");
    Assert.Contains("delete mode off, duplicate mode on", sOutput);
    Assert.Contains("deleteon (0, 1, 1) shown, deleteoff hidden, delete hidden, duplicateon (0, 0, 1) shown, duplicateoff shown, duplicate shown", sOutput);
    // Pressing deleteon again turns duplicate mode off, as the two modes never stay on together.
    oScene.Run("press deleteon");
    Assert.False(DuplicateMode.Instance.Active);
    Assert.Equal(Color.cyan, rDuplicateOn.VertexColor);
    oScene.Run("press deleteoff");
    Assert.Equal(Color.cyan, rDeleteOn.VertexColor);

    // With the mode off the button is hidden, and even shown it does nothing.
    Assert.Contains("delete hidden, not pressed", oScene.Run("press delete"));
    GameObject oDelete = oScene.scene.modeButtons["delete"].gameObject;
    oDelete.SetActive(true);
    oScene.Run("press delete");
    Assert.True(oScene.Named("window1") != null);
    Assert.Contains("duplicate hidden, not pressed", oScene.Run("press duplicate"));

    // A window off the edited surface cannot be touched.
    oScene.Run("drop window 15 1.7", "edit front", "touch window2");
    // Touching window2 while the front is edited is ignored, so the last touched accessory stays
    // window1 from the first line.
    Assert.Equal("window1", oScene.scene.touchZone.LastTouchedAccessory.name);
  }
}
