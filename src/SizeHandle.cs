using UnityEngine;

/// <summary>
/// A handle on one side of the selected accessory, dragged through its gkDraggingHandle.
/// </summary>
public class SizeHandle : MonoBehaviour {
  public ESelectionHandleType handleType;
  public gkDraggingHandle draggingHandle;
  public Accessory selectedAccessory;

  public bool IsVertical { get { return handleType == ESelectionHandleType.Top || handleType == ESelectionHandleType.Bottom; } }
  public bool IsHorizontal { get { return handleType == ESelectionHandleType.Left || handleType == ESelectionHandleType.Right; } }
}
