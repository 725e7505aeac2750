// Commands of the delete and duplicate modes: press their buttons, touch an accessory, and place
// the copy a duplicate is dragging.
using System.Linq;
using UnityEngine;

public partial class Commands {
  private void RegisterDeleteDuplicateCommands() {
    m_oCommands["press"] = PressModeButton;
    m_oCommands["touch"] = a_sArgs => {
      m_oScene.touchZone.Touch(AccessoryArg(a_sArgs, 1));
      Accessory rTouched = m_oScene.touchZone.LastTouchedAccessory;
      m_oOutput.WriteLine("last touched: " + (rTouched == null ? "none" : rTouched.name));
    };
    m_oCommands["place"] = a_sArgs => {
      Accessory rCopy = m_oScene.accessories.FirstOrDefault(rItem => rItem != null && rItem.draggableObject.draggingHandle.IsDragging);
      if (rCopy == null) {
        throw new CommandException("no accessory is dragging");
      }
      Drag(rCopy, EditedSurface(), new Vector2(Float(a_sArgs, 1), Float(a_sArgs, 2)));
    };
  }

  /// <summary>
  /// press BUTTON: a hidden button ignores the press. A duplicate's copy, dragging on the edited
  /// surface, is named after its type as a dropped one is. Then the modes, the buttons and the
  /// accessories left are printed.
  /// </summary>
  private void PressModeButton(string[] a_sArgs) {
    gkButton rButton;
    if (!m_oScene.modeButtons.TryGetValue(Word(a_sArgs, 1), out rButton)) {
      throw new CommandException("'" + a_sArgs[1] + "' is not one of " + string.Join(", ", m_oScene.modeButtons.Keys));
    }
    // With nothing touched the button would act on no accessory.
    if ((a_sArgs[1] == "delete" || a_sArgs[1] == "duplicate") && rButton.isActiveAndEnabled && m_oScene.touchZone.LastTouchedAccessory == null) {
      throw new CommandException("touch an accessory first");
    }
    bool bPressed = rButton.Press();
    RunFrames(1);
    BuildingSurface rSurface = ModeManager.Instance.EditedSurface;
    if (rSurface != null) {
      foreach (Accessory rCopy in rSurface.Accessories.GetComponentsInChildren<Accessory>().Where(rItem => !m_oScene.accessories.Contains(rItem))) {
        rCopy.name = NewName(rCopy.accessoryParameters.accessoryID);
        m_oScene.accessories.Add(rCopy);
      }
    }
    m_oOutput.WriteLine(a_sArgs[1] + (bPressed ? " pressed" : " hidden, not pressed") + "; delete mode " + (DeleteMode.Instance.Active ? "on" : "off")
      + ", duplicate mode " + (DuplicateMode.Instance.Active ? "on" : "off"));
    m_oOutput.WriteLine("buttons: " + string.Join(", ", m_oScene.modeButtons.Select(rPair => rPair.Key + ButtonColor(rPair.Value) + (rPair.Value.gameObject.activeInHierarchy ? " shown" : " hidden"))));
    m_oOutput.WriteLine("accessories: " + string.Join(", ", m_oScene.accessories.Where(rItem => rItem != null).Select(rItem => rItem.name)));
  }

  private string ButtonColor(gkButton a_rButton) {
    gkVertexColor rColor = a_rButton.GetComponent<gkVertexColor>();
    return rColor == null ? "" : " (" + F(rColor.VertexColor.r) + ", " + F(rColor.VertexColor.g) + ", " + F(rColor.VertexColor.b) + ")";
  }
}
