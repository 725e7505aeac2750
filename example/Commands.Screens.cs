// Commands of the screens' transitions, bays mode, the blueprint's bay selector and its labels.
using System.Linq;
using UnityEngine;

public partial class Commands {
  private void RegisterScreensCommands() {
    // The optional third word is a frame count for RunTransitions; without it, enough frames run
    // for the longest transition.
    m_oCommands["category"] = a_sArgs => {
      m_oScene.modeManager.LaunchModeCategory(Enum<EModeCategory>(a_sArgs, 1));
      RunTransitions(a_sArgs, 2);
    };
    m_oCommands["bays"] = a_sArgs => {
      string sState = Word(a_sArgs, 1);
      // Only the exact words "on" and "off" are taken, so "On" or "1" is refused before bays mode
      // changes.
      if (sState != "on" && sState != "off") {
        throw new CommandException("bays mode is on or off");
      }
      m_oScene.modeManager.SetBaysMode(sState == "on");
      RunTransitions(a_sArgs, 2);
    };
    m_oCommands["bay"] = SelectBay;
    m_oCommands["label"] = PlaceLabel;
  }

  /// <summary>
  /// Runs the frames given at a_iIndex, or by default enough for the longest transition (a
  /// pass-through screen's full sweep), then prints the screens.
  /// </summary>
  private void RunTransitions(string[] a_sArgs, int a_iIndex) {
    // The doubled duration covers a full sweep, and the extra frame covers rounding: with a
    // duration of 0.5 and frames of 0.25, ceil(4) + 1 gives 5 frames.
    int iFrames = a_iIndex < a_sArgs.Length ? Int(a_sArgs, a_iIndex) : Mathf.CeilToInt(2f * m_oScene.uiScreens.transitionDuration / mc_fFrameTime) + 1;
    RunFrames(iFrames);
    GameObject rScreens = m_oScene.uiScreens.gameObject;
    // Index 0 is read as the Project screen and index i + 1 as passThroughAnimations[i], so the
    // component order on the screens object must follow that list.
    gkTransition[] rPassThroughs = rScreens.GetComponents<gkAnimationTransition>();
    string sScreens = "screens: category " + m_oScene.modeManager.ModeCategory + ", " + Shown("Background", rScreens.GetComponent<gkAlphaTransition_VertexColor>())
      + ", " + Shown("Project", rPassThroughs[0]);
    for (int i = 0; i < m_oScene.uiScreens.passThroughAnimations.Count; ++i) {
      sScreens += ", " + Shown(m_oScene.uiScreens.passThroughAnimations[i].modeCategory.ToString(), rPassThroughs[i + 1]);
    }
    m_oOutput.WriteLine(sScreens);

    GameObject rDimensions = m_oScene.dimensionsAndConfiguration.gameObject;
    // The first two animation transitions are printed as DimensionsHUD and Dimensions, and the two
    // renderer fades as DimensionValues and Configuration, in that order.
    gkTransition[] rOpenClose = rDimensions.GetComponents<gkAnimationTransition>();
    gkTransition[] rRendererFades = rDimensions.GetComponents<gkAlphaTransition_RendererMaterial>();
    // DimensionValues joins three transitions, so its percents print as three values separated by
    // "/".
    m_oOutput.WriteLine("dimensions: " + Shown("DimensionsHUD", rOpenClose[0]) + ", " + Shown("Dimensions", rOpenClose[1])
      + ", " + Shown("DimensionValues", rRendererFades[0], rDimensions.GetComponent<gkAlphaTransition_VertexColor>(), rDimensions.GetComponent<gkAlphaTransition_TextMeshColor>())
      + ", " + Shown("Configuration", rRendererFades[1]));

    GameObject rBluePrint = m_oScene.bluePrint.gameObject;
    m_oOutput.WriteLine("blueprint: bays mode " + (m_oScene.modeManager.BaysMode ? "on" : "off") + ", " + Shown("BluePrintBackground", rBluePrint.GetComponent<gkAlphaTransition_VertexColor>())
      + ", " + Shown("BluePrint", rBluePrint.GetComponent<gkAnimationTransition>()));
  }

  /// <summary>
  /// "Name on|off" and the percent of each transition given; the background has no object to hide.
  /// </summary>
  private string Shown(string a_sName, params gkTransition[] a_rTransitions) {
    // Every name passed here must be a key of screenObjects, the backgrounds included, even though
    // their object is never checked.
    GameObject rObject = m_oScene.screenObjects[a_sName];
    string sShown = a_sName + (a_sName == "Background" || a_sName == "BluePrintBackground" ? "" : rObject.activeInHierarchy ? " on" : " off");
    return sShown + " " + string.Join("/", a_rTransitions.Select(rTransition => F(rTransition.TransitionPercent)));
  }

  /// <summary>
  /// bay N: selects side-wall bay N on the blueprint, kept within the building's bays.
  /// </summary>
  private void SelectBay(string[] a_sArgs) {
    int iIndex = Int(a_sArgs, 1);
    int iEvents = 0;
    // The counter is attached only while the index is set, so iEvents counts the events raised by
    // this one assignment, and no handler stays on the static event after the command.
    System.Action<int> rCount = a_iBay => ++iEvents;
    BluePrintSideWallBaySelector.onBluePrintSideBaySelect += rCount;
    m_oScene.baySelector.SelectedSideWallBayIndex = iIndex;
    BluePrintSideWallBaySelector.onBluePrintSideBaySelect -= rCount;
    // The index is read back after the set, so a requested bay outside the building's range shows
    // the value the selector actually kept.
    m_oOutput.WriteLine("bay: selected " + m_oScene.baySelector.SelectedSideWallBayIndex + " of " + m_oScene.dimensions.SideWallBayCount + ", " + iEvents + " event(s)");
  }

  /// <summary>
  /// label VALUE X Y x|y [reflect] [decimal]: places the blueprint's dimension label.
  /// </summary>
  private void PlaceLabel(string[] a_sArgs) {
    bool bReflect = false, bDecimal = false;
    // The flags start after VALUE, X, Y and the axis, in any order; repeating one does no harm,
    // and any other word stops the command before the label changes.
    for (int i = 5; i < a_sArgs.Length; ++i) {
      if (a_sArgs[i] == "reflect") {
        bReflect = true;
      } else if (a_sArgs[i] == "decimal") {
        bDecimal = true;
      } else {
        throw new CommandException("'" + a_sArgs[i] + "' is not reflect or decimal");
      }
    }
    BluePrintsDimensionValueLabel rLabel = m_oScene.dimensionLabel;
    // The fifth word names the axis and is parsed as an E2DSpaceAxis.
    rLabel.Initialize(Float(a_sArgs, 1), new Vector2(Float(a_sArgs, 2), Float(a_sArgs, 3)), Enum<E2DSpaceAxis>(a_sArgs, 4), bReflect, bDecimal);
    Vector3 f3Position = rLabel.transform.localPosition;
    // Adding 0 turns a -0 into 0.
    Vector3 f3Rotation = rLabel.transform.localRotation.eulerAngles;
    m_oOutput.WriteLine("label: '" + rLabel.GetComponent<TextMesh>().text + "' at " + F(f3Position.x) + " " + F(f3Position.y) + " " + F(f3Position.z)
      + " turned " + F(f3Rotation.x + 0f) + " " + F(f3Rotation.y + 0f) + " " + F(f3Rotation.z + 0f));
  }
}
