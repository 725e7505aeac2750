/*
 * Drives a TestScene through text commands and checks both the printed output and the components
 * the commands build. Each test starts from a fresh scene, enters editing with "edit left", then
 * drops, holds or resizes accessories at given coordinates. EngineHost.RunFrame advances the
 * engine where a change shows only after an Update. The window row tests trace how window count,
 * spacing and accessory width clamp against one another. The drag test checks which layer the
 * frame is drawn on and whether the hole renderer is enabled.
 */
using UnityEngine;
using Xunit;

public class AccessoryRenderingTests {
  [Fact]
  public void WindowRowOfFourWithSpacingFillsTheWidth() {
    TestScene oScene = new TestScene();
    // The row is 3 wide: four 0.6 windows plus three 0.2 gaps give 2.4 + 0.6 = 3, so the centres
    // sit 0.8 apart, from -1.2 to 1.2.
    string sOutput = oScene.Run("edit left", "drop windowrow 9 1.7", "row windowrow1 count 4", "row windowrow1 spacing on", "row windowrow1 spacing 0.2");
    Assert.EndsWith("4 windows, spacing on 0.2: -1.2 (0.6 x 1) -0.4 (0.6 x 1) 0.4 (0.6 x 1) 1.2 (0.6 x 1)\n", sOutput.Replace("\r", ""));
    WindowRowRendererElement[] oElements = oScene.Named("windowrow1").GetComponentsInChildren<WindowRowRendererElement>();
    Assert.Equal(4, oElements.Length);
    // The outer edges are -1.2 - 0.3 = -1.5 and 1.2 + 0.3 = 1.5, so the elements span the whole
    // row with no margin.
    Assert.Equal(-1.5f, oElements[0].transform.localPosition.x - oElements[0].accessorySize.Width / 2f, 3);
    Assert.Equal(1.5f, oElements[3].transform.localPosition.x + oElements[3].accessorySize.Width / 2f, 3);
    // Each element's frame follows its own size, from its Start on.
    Assert.Equal(-0.3f, oElements[0].GetComponentInChildren<gkVertexColor>().MeshInstance.vertices[0].x, 3);
  }

  /// <summary>
  /// Both lists are read at index 0, so each accessory needs at least one frame renderer and one
  /// hole renderer.
  /// </summary>
  private static void AssertDrawn(Accessory a_rAccessory, string a_sFrameLayer, bool a_bHole) {
    Renderer rFrame = a_rAccessory.GetComponentInChildren<AccessoryDraggingModeVisibility>().renderers[0];
    Assert.Equal(a_sFrameLayer, LayerMask.LayerToName(rFrame.gameObject.layer));
    Assert.Equal(a_bHole, a_rAccessory.GetComponentInChildren<ExteriorHoleDraggingModeActivity>().renderers[0].enabled);
  }

  [Fact]
  public void RenderersAndHolesFollowTheDragState() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left");
    Accessory rHeld = oScene.Hold("window", 0.5f, 1.7f);
    AssertDrawn(rHeld, "DragAndDrop", false);
    // Refused on the first column: back on its icon.
    rHeld.draggableObject.draggingHandle.Release();
    // The state is read only after one 0.03 s frame following the release.
    EngineHost.RunFrame(0.03f);
    Assert.Equal(EDraggableObjectState.OnIcon, rHeld.draggableObject.DraggableObjectState);
    AssertDrawn(rHeld, "DragAndDrop", false);

    oScene.Run("drop window 3 1.7");
    Accessory rPlaced = oScene.Named("window1");
    AssertDrawn(rPlaced, "Exterior", true);
    oScene.MoveHeld(rPlaced, 9f, 1.7f, true);
    Assert.Equal(EDraggableObjectState.Dragging, rPlaced.draggableObject.DraggableObjectState);
    // Picking up a placed window puts its frame back on the drag layer and disables its hole.
    AssertDrawn(rPlaced, "DragAndDrop", false);
  }

  [Fact]
  public void ResizingScalesAndMovesTheCorners() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop window 3 1.7");
    Accessory rWindow = oScene.Named("window1");
    // A size of 2 x 1.5 gives half-extents of 1 and 0.75, which the outer corners take.
    rWindow.size.Size = new Vector2(2f, 1.5f);
    // The outer corners go to the size's corners; the inner ones stay 0.05 in.
    Assert.Contains("scale 2 x 1.5, corners -1,-0.75 -0.95,-0.7 -1,0.75 -0.95,0.7 1,0.75 0.95,0.7 1,-0.75 0.95,-0.7", oScene.Run("look window1"));
  }

  [Fact]
  public void WindowRowCountAndSpacingAreClamped() {
    TestScene oScene = new TestScene();
    oScene.Run("edit left", "drop windowrow 9 1.7", "row windowrow1 spacing 0.2", "row windowrow1 count 4", "row windowrow1 spacing on");
    WindowRowParameters rRow = oScene.Named("windowrow1").windowRowParameters;
    // Ignored while not allowed; then clamped to what the width leaves: (3 - 4 x 0.6) / 3.
    Assert.Equal(0f, rRow.WindowSpacing);
    oScene.Run("row windowrow1 spacing 0.5");
    Assert.Equal(0.2f, rRow.WindowSpacing, 3);
    oScene.Run("row windowrow1 spacing off");
    Assert.Equal(0f, rRow.WindowSpacing);
    // With spacing off, the four windows share the whole width: 3 / 4 = 0.75.
    Assert.Equal(0.75f, rRow.GetComponentInChildren<WindowRowRendererElement>().accessorySize.Width, 3);
    oScene.Run("row windowrow1 spacing on", "row windowrow1 count 1");
    // A count of 1 comes back as 2, and the spacing set earlier returns at 0.2.
    Assert.Equal(2, rRow.WindowCount);
    Assert.Equal(0.2f, rRow.WindowSpacing, 3);
    // Five minimum-width windows leave no room for the minimum spacing.
    oScene.Run("row windowrow1 count 9");
    Assert.Equal(5, rRow.WindowCount);
    Assert.False(rRow.IsWindowSpacingPossible());
    Assert.Equal(0f, rRow.WindowSpacing);

    rRow.Accessory.size.Width = 2.3f;
    // The row is read after a frame. At width 2.3 the count drops from 5 to 3, spacing returns to
    // 0.2, and each window is (2.3 - 2 x 0.2) / 3 ≈ 0.633 wide.
    EngineHost.RunFrame(0.03f);
    Assert.Equal(3, rRow.WindowCount);
    Assert.Equal(0.2f, rRow.WindowSpacing, 3);
    WindowRowRendererElement[] oElements = rRow.GetComponentsInChildren<WindowRowRendererElement>();
    Assert.Equal(3, oElements.Length);
    Assert.Equal((2.3f - 0.4f) / 3f, oElements[2].accessorySize.Width, 3);
    // Narrower with the same count: the spacing comes down to what the width leaves, (2.1 - 3 x 0.6) / 2.
    rRow.WindowSpacing = 0.25f;
    oScene.Run("size windowrow1 width 2.1");
    Assert.Equal(3, rRow.WindowCount);
    Assert.Equal(0.15f, rRow.WindowSpacing, 3);
  }
}
