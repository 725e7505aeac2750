// Commands that resize and place an accessory: by dragging its size handles, or by typed values.
using UnityEngine;

public partial class Commands {
  private void RegisterHandleCommands() {
    m_oCommands["handle"] = DragHandle;
    m_oCommands["size"] = TypeSize;
    m_oCommands["position"] = TypePosition;
  }

  private SizeHandles Select(string[] a_sArgs) {
    Accessory rAccessory = AccessoryArg(a_sArgs, 1);
    if (rAccessory.draggableObject.DraggableObjectState != EDraggableObjectState.OnSurface) {
      throw new CommandException(rAccessory.name + " is not on a surface");
    }
    m_oScene.sizeHandles.Select(rAccessory);
    return m_oScene.sizeHandles;
  }

  /// <summary>
  /// handle NAME left|right|top|bottom X Y: drags that side's handle to (X, Y) of the edited surface.
  /// </summary>
  private void DragHandle(string[] a_sArgs) {
    SizeHandles rSizeHandles = Select(a_sArgs);
    ESelectionHandleType eType = Enum<ESelectionHandleType>(a_sArgs, 2);
    Vector2 f2Target = new Vector2(Float(a_sArgs, 3), Float(a_sArgs, 4));
    RunFrames(1);
    SizeHandle rSizeHandle = rSizeHandles.sizeHandles.Find(rHandle => rHandle.handleType == eType);
    Camera rCamera = m_oScene.camera;
    Vector2 f2From = rCamera.WorldToScreenPoint(rSizeHandle.transform.position);
    Vector2 f2To = rCamera.WorldToScreenPoint(EditedSurface().Origin.TransformPoint(f2Target));
    rSizeHandle.draggingHandle.Press(f2From);
    for (int i = 1; i <= mc_iDragSteps; ++i) {
      rSizeHandle.draggingHandle.MoveTo(Vector2.Lerp(f2From, f2To, (float)i / mc_iDragSteps));
      RunFrames(1);
    }
    rSizeHandle.draggingHandle.Release();
    RunFrames(1);
    m_oOutput.WriteLine(rSizeHandles.SelectedAccessory.name + ": " + Describe(rSizeHandles.SelectedAccessory));
  }

  /// <summary>
  /// size NAME width|height VALUE
  /// </summary>
  private void TypeSize(string[] a_sArgs) {
    SizeHandles rSizeHandles = Select(a_sArgs);
    float fValue = Float(a_sArgs, 3);
    switch (Word(a_sArgs, 2)) {
      case "width": rSizeHandles.SetWidth(fValue); break;
      case "height": rSizeHandles.SetHeight(fValue); break;
      default: throw new CommandException("'" + a_sArgs[2] + "' is not width or height");
    }
    RunFrames(1);
    m_oOutput.WriteLine(rSizeHandles.SelectedAccessory.name + ": " + Describe(rSizeHandles.SelectedAccessory));
  }

  /// <summary>
  /// position NAME x|y VALUE: the left side or the bottom, in the surface's frame.
  /// </summary>
  private void TypePosition(string[] a_sArgs) {
    SizeHandles rSizeHandles = Select(a_sArgs);
    float fValue = Float(a_sArgs, 3);
    switch (Word(a_sArgs, 2)) {
      case "x": rSizeHandles.SetPositionX(fValue); break;
      case "y": rSizeHandles.SetPositionY(fValue); break;
      default: throw new CommandException("'" + a_sArgs[2] + "' is not x or y");
    }
    RunFrames(1);
    m_oOutput.WriteLine(rSizeHandles.SelectedAccessory.name + ": " + Describe(rSizeHandles.SelectedAccessory));
  }
}
