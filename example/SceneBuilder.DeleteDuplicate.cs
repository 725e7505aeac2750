// The delete and duplicate modes, their six buttons and the touch zone over the edited surface's
// accessories, wired as the scene wires them.
using System.Collections.Generic;
using UnityEngine;

public partial class Scene {
  public TouchZone_EditedSurfaceAccessories touchZone;
  /// <summary>
  /// The buttons by the name the start presses them with.
  /// </summary>
  public Dictionary<string, gkButton> modeButtons = new Dictionary<string, gkButton>();
}

public static partial class SceneBuilder {
  /// <summary>
  /// The modes come first: the buttons' Awake reads their instances.
  /// </summary>
  private static void BuildDeleteDuplicate(Scene a_oScene) {
    Add<DeleteMode>("DeleteMode");
    Add<DuplicateMode>("DuplicateMode");
    a_oScene.touchZone = Add<TouchZone_EditedSurfaceAccessories>("TouchZone_EditedSurfaceAccessories");

    ModeButton<ActivateDeleteModeButton>(a_oScene, "deleteon", rButton => {
      rButton.button = rButton.GetComponent<gkButton>();
      rButton.vertexColor = rButton.gameObject.AddComponent<gkVertexColor>();
    });
    ModeButton<DeactivateDeleteModeButton>(a_oScene, "deleteoff", rButton => rButton.button = rButton.GetComponent<gkButton>());
    ModeButton<DeleteAccessoryButton>(a_oScene, "delete", rButton => {
      rButton.button = rButton.GetComponent<gkButton>();
      rButton.editedSurfaceAccessories = a_oScene.touchZone;
    });
    ModeButton<ActivateDuplicateModeButton>(a_oScene, "duplicateon", rButton => {
      rButton.button = rButton.GetComponent<gkButton>();
      rButton.vertexColor = rButton.gameObject.AddComponent<gkVertexColor>();
    });
    ModeButton<DeactivateDuplicateModeButton>(a_oScene, "duplicateoff", rButton => rButton.button = rButton.GetComponent<gkButton>());
    ModeButton<DuplicateAccessoryButton>(a_oScene, "duplicate", rButton => {
      rButton.button = rButton.GetComponent<gkButton>();
      rButton.editedSurfaceAccessories = a_oScene.touchZone;
    });
  }

  /// <summary>
  /// The button's object is inactive while it is wired, so its Awake finds its fields set.
  /// </summary>
  private static void ModeButton<T>(Scene a_oScene, string a_sName, System.Action<T> a_rWire) where T : MonoBehaviour {
    GameObject oButton = new GameObject(typeof(T).Name);
    oButton.SetActive(false);
    a_oScene.modeButtons[a_sName] = oButton.AddComponent<gkButton>();
    a_rWire(oButton.AddComponent<T>());
    oButton.SetActive(true);
  }
}
