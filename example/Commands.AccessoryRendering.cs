// How an accessory is drawn, and a window row's count and spacing.
using System.Linq;
using UnityEngine;

public partial class Commands {
  private void RegisterAccessoryRenderingCommands() {
    m_oCommands["look"] = a_sArgs => m_oOutput.WriteLine(Look(AccessoryArg(a_sArgs, 1)));
    m_oCommands["row"] = SetWindowRow;
  }

  /// <summary>
  /// row NAME count N | spacing on|off|VALUE
  /// </summary>
  private void SetWindowRow(string[] a_sArgs) {
    Accessory rAccessory = AccessoryArg(a_sArgs, 1);
    WindowRowParameters rRow = rAccessory.windowRowParameters;
    if (rRow == null) {
      throw new CommandException(rAccessory.name + " is not a window row");
    }
    string sValue = Word(a_sArgs, 3);
    if (Word(a_sArgs, 2) == "count") {
      rRow.WindowCount = Int(a_sArgs, 3);
    } else if (a_sArgs[2] != "spacing") {
      throw new CommandException("'" + a_sArgs[2] + "' is not count or spacing");
    } else if (sValue == "on" || sValue == "off") {
      rRow.EnableWindowSpacing = sValue == "on";
    } else {
      rRow.WindowSpacing = Float(a_sArgs, 3);
    }
    RunFrames(1);
    m_oOutput.WriteLine(Look(rAccessory));
  }

  /// <summary>
  /// Each renderer's layer and whether it is drawn, the hole's scale, the frame mesh's vertices
  /// (x,z) and, for a window row, its count, spacing and elements (centre x, size).
  /// </summary>
  private string Look(Accessory a_rAccessory) {
    AccessoryDraggingModeVisibility rVisibility = a_rAccessory.GetComponentInChildren<AccessoryDraggingModeVisibility>();
    Renderer[] rHoles = a_rAccessory.GetComponentInChildren<ExteriorHoleDraggingModeActivity>().renderers;
    string sText = a_rAccessory.name + ":";
    foreach (Renderer rRenderer in rVisibility.renderers.Concat(rHoles)) {
      sText += " " + rRenderer.name + " " + LayerMask.LayerToName(rRenderer.gameObject.layer) + (rRenderer.enabled ? " on," : " off,");
    }
    Vector3 f3Scale = rHoles[0].transform.localScale;
    sText += " scale " + F(f3Scale.x) + " x " + F(f3Scale.y) + ", corners";
    foreach (Vector3 f3Vertex in a_rAccessory.GetComponentInChildren<gkVertexColor>().MeshInstance.vertices) {
      sText += " " + F(f3Vertex.x) + "," + F(f3Vertex.z);
    }
    WindowRowParameters rRow = a_rAccessory.windowRowParameters;
    if (rRow != null) {
      sText += "; " + rRow.WindowCount + " windows, spacing " + (rRow.EnableWindowSpacing ? "on " : "off ") + F(rRow.WindowSpacing) + ":";
      foreach (WindowRowRendererElement rElement in a_rAccessory.GetComponentsInChildren<WindowRowRendererElement>()) {
        sText += " " + F(rElement.transform.localPosition.x) + " (" + F(rElement.accessorySize.Width) + " x " + F(rElement.accessorySize.Height) + ")";
      }
    }
    return sText;
  }
}
