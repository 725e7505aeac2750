using UnityEngine;
using Xunit;

public class ScreensTests {
  private static bool Active(TestScene a_oScene, string a_sName) {
    return a_oScene.scene.screenObjects[a_sName].activeSelf;
  }

  [Fact]
  public void ScreensFollowTheCategoriesThereAndBack() {
    TestScene oScene = new TestScene();
    string sOutput = oScene.Run("category Project", "category Localisation", "category Dimensions");
    Assert.Contains("screens: category Dimensions, Background 0, Project off 0, Localisation off 1,", sOutput);
    Assert.Contains("dimensions: DimensionsHUD on 1, Dimensions on 1, DimensionValues on 1/1/1, Configuration off 0", sOutput);

    // Configuration closes the dimensions' HUD, keeps the dimensions and fades the configuration in.
    sOutput = oScene.Run("category Configuration");
    Assert.Contains("dimensions: DimensionsHUD off 0, Dimensions on 1, DimensionValues on 1/1/1, Configuration on 1", sOutput);

    // Back to Localisation from above: it comes back from its 1 end to rest at 0.5.
    oScene.Run("category Dimensions", "category Localisation 3");
    Transitions_UIScreens rScreens = oScene.scene.uiScreens;
    Assert.True(Active(oScene, "Localisation"));
    // 3 frames and the 2 the start runs after each command, on a 1 s sweep.
    Assert.Equal(1f - 5f / 30f, rScreens.GetComponents<gkAnimationTransition>()[1].TransitionPercent, 3);
    sOutput = oScene.Run("frames 30", "category Project");
    Assert.Contains("screens: category Project, Background 1, Project on 1, Localisation off 0,", sOutput);
    Assert.Contains("dimensions: DimensionsHUD off 0, Dimensions off 0, DimensionValues off 1/1/1, Configuration off 0", sOutput);
    // Below Dimensions the dimensions only close: their values keep their own flag.
    Assert.True(Active(oScene, "DimensionValues"));
  }

  [Fact]
  public void DimensionsFadeOutFromComponentsBrowserOn() {
    TestScene oScene = new TestScene();
    oScene.Run("category Dimensions", "category Configuration");
    string sOutput = oScene.Run("category ComponentsBrowser");
    Assert.Contains("dimensions: DimensionsHUD off 0, Dimensions on 1, DimensionValues off 0/0/0, Configuration off 0", sOutput);
    Assert.False(Active(oScene, "Configuration"));

    // Erection is a UI screen: the background comes back while the dimensions stay open.
    sOutput = oScene.Run("category Erection");
    Assert.Contains("Background 1, Project off 0, Localisation off 0, Erection on 0.5,", sOutput);
    Assert.Contains("Dimensions on 1, DimensionValues off 0/0/0", sOutput);

    // Dimensions again fades the values in from 0, and Erection leaves back toward 0.
    oScene.Run("category Dimensions 6");
    Assert.True(Active(oScene, "DimensionValues"));
    Assert.Equal(8f / 30f / 0.5f, oScene.scene.dimensionsAndConfiguration.GetComponent<gkAlphaTransition_VertexColor>().TransitionPercent, 3);
    Assert.Contains("Erection off 0", oScene.Run("frames 30", "category Dimensions"));
  }

  [Fact]
  public void InterruptedScreenGoesOnWithoutAJump() {
    TestScene oScene = new TestScene();
    oScene.Run("category Localisation 6");
    gkTransition rLocalisation = oScene.scene.uiScreens.GetComponents<gkAnimationTransition>()[1];
    // 6 frames and the 2 after the command: 8 / 30 s of a 1 s sweep.
    Assert.Equal(8f / 30f, rLocalisation.TransitionPercent, 3);
    // Leaving for Dimensions and coming back at once: 3 frames on toward 1, then 3 back toward
    // 0.5 without a snap to the 1 end.
    oScene.Run("category Dimensions 1", "category Localisation 1");
    Assert.Equal(14f / 30f, rLocalisation.TransitionPercent, 3);
    Assert.True(Active(oScene, "Localisation"));
  }

  [Fact]
  public void BluePrintHidesOnlyAfterItsReverseAnimation() {
    TestScene oScene = new TestScene();
    Assert.False(Active(oScene, "BluePrint"));
    Assert.Contains("blueprint: bays mode on, BluePrintBackground 1, BluePrint on 1", oScene.Run("bays on"));

    Assert.Contains("blueprint: bays mode off, BluePrintBackground 0.8, BluePrint on 0.8", oScene.Run("bays off 3"));
    Assert.True(Active(oScene, "BluePrint"));
    oScene.Run("frames 10");
    Assert.False(Active(oScene, "BluePrint"));
    Assert.Equal(0f, oScene.scene.bluePrint.GetComponent<gkAnimationTransition>().TransitionPercent);
  }

  [Fact]
  public void BaySelectionStaysWithinTheBays() {
    TestScene oScene = new TestScene();
    string sBays = oScene.scene.dimensions.SideWallBayCount.ToString();
    int iLast = oScene.scene.dimensions.SideWallBayCount - 1;
    Assert.Equal("bay: selected " + iLast + " of " + sBays + ", 1 event(s)\n", oScene.Run("bay 99").Replace("\r", ""));
    Assert.Contains(", 0 event(s)", oScene.Run("bay " + (iLast + 1)));
    Assert.Contains("selected 0 of " + sBays + ", 1 event(s)", oScene.Run("bay -3"));

    // Fewer bays: reading the selection clamps it again and tells it.
    oScene.Run("bay " + iLast, "building bays 2");
    int iSelected = -1;
    System.Action<int> rOnSelect = a_iBay => iSelected = a_iBay;
    BluePrintSideWallBaySelector.onBluePrintSideBaySelect += rOnSelect;
    try {
      Assert.Equal(1, oScene.scene.baySelector.SelectedSideWallBayIndex);
      Assert.Equal(1, iSelected);
    } finally {
      BluePrintSideWallBaySelector.onBluePrintSideBaySelect -= rOnSelect;
    }
  }

  [Fact]
  public void LabelTextInEachPrecisionAndReflected() {
    TestScene oScene = new TestScene();
    Assert.Equal("label: '12.35 m' at 2 3 0 turned 0 0 270", oScene.Run("label 12.346 2 3 x").Trim());
    Assert.Equal("label: '12.3 m' at -2 -3 0 turned 0 0 90", oScene.Run("label 12.346 2 3 X reflect decimal").Trim());
    Assert.Equal("label: '0.50 m' at 1 -1 0 turned 0 0 0", oScene.Run("label 0.5 1 -1 y").Trim());
    Assert.Equal("label: '0.5 m' at -1 1 0 turned 0 0 180", oScene.Run("label 0.5 1 -1 y decimal reflect").Trim());
    Assert.Contains("error: label:", oScene.Run("label 1 0 0 z"));
  }
}
