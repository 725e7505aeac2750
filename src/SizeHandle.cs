using UnityEngine;

/// <summary>
/// A handle on one side of the selected accessory, dragged through its gkDraggingHandle. Its
/// HandleDraggingConstraint holds it in LateUpdate; then the accessory takes the size and position
/// that put that side on the handle, the opposite side staying. Not dragged, it stays on its side.
/// </summary>
public class SizeHandle : MonoBehaviour {
  public ESelectionHandleType handleType;
  public gkDraggingHandle draggingHandle;
  public Accessory selectedAccessory;

  public bool IsVertical { get { return handleType == ESelectionHandleType.Top || handleType == ESelectionHandleType.Bottom; } }
  public bool IsHorizontal { get { return handleType == ESelectionHandleType.Left || handleType == ESelectionHandleType.Right; } }

  /// <summary>
  /// The handles of an accessory across bays are held on the whole surface's girts and studs, the
  /// others in the accessory's bay.
  /// </summary>
  public void Select(Accessory a_rAccessory) {
    selectedAccessory = a_rAccessory;
    bool bAcrossBays = a_rAccessory.draggingController.interGirtsAreasDraggingInfos != null;
    foreach (HandleDraggingConstraint rConstraint in GetComponents<HandleDraggingConstraint>()) {
      rConstraint.enabled = (rConstraint is HandleDraggingConstraint_SnapOnSurfaceGirts || rConstraint is HandleDraggingConstraint_SnapOnSurfaceStuds) == bAcrossBays;
    }
  }

  private void LateUpdate() {
    if (selectedAccessory == null) {
      return;
    }
    Transform rAccessoryTransform = selectedAccessory.transform;
    Vector3 f3Position = rAccessoryTransform.localPosition;
    Vector2 f2Extent = selectedAccessory.size.Extent;
    if (draggingHandle.IsDragging == false) {
      Vector3 f3Side = f3Position;
      switch (handleType) {
        case ESelectionHandleType.Left: f3Side.x -= f2Extent.x; break;
        case ESelectionHandleType.Right: f3Side.x += f2Extent.x; break;
        case ESelectionHandleType.Top: f3Side.y += f2Extent.y; break;
        case ESelectionHandleType.Bottom: f3Side.y -= f2Extent.y; break;
      }
      transform.position = rAccessoryTransform.parent.TransformPoint(f3Side);
      return;
    }

    Vector3 f3Handle = rAccessoryTransform.parent.InverseTransformPoint(transform.position);
    Vector2 f2Size = selectedAccessory.size.Size;
    // An accessory whose bottom snaps on a standard height (a door) has its bottom handle taken to
    // it here, so that its top stays.
    DraggingConstraint_SnapBottomOnStandardGirt rSnapBottom = selectedAccessory.GetComponent<DraggingConstraint_SnapBottomOnStandardGirt>();
    if (handleType == ESelectionHandleType.Bottom && rSnapBottom != null) {
      rSnapBottom.SnapBottom(f3Handle.y, f3Position.y + f2Extent.y - f3Handle.y, out f3Handle.y);
    }
    switch (handleType) {
      case ESelectionHandleType.Left: f2Size.x = f3Position.x + f2Extent.x - f3Handle.x; f3Position.x = f3Handle.x + f2Size.x * 0.5f; break;
      case ESelectionHandleType.Right: f2Size.x = f3Handle.x - (f3Position.x - f2Extent.x); f3Position.x = f3Handle.x - f2Size.x * 0.5f; break;
      case ESelectionHandleType.Top: f2Size.y = f3Handle.y - (f3Position.y - f2Extent.y); f3Position.y = f3Handle.y - f2Size.y * 0.5f; break;
      case ESelectionHandleType.Bottom: f2Size.y = f3Position.y + f2Extent.y - f3Handle.y; f3Position.y = f3Handle.y + f2Size.y * 0.5f; break;
    }
    // The position comes first, so the size's listeners see the accessory where it now stands.
    rAccessoryTransform.localPosition = f3Position;
    selectedAccessory.size.Size = f2Size;
  }
}
