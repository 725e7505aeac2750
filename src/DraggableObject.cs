/*
 * Awake subscribes to the handle's start and stop events and records the accessory's icon pose
 * once; OnDestroy unsubscribes them. Starting a drag takes the accessory off every surface.
 * Stopping a drag then does one of three things: it adds the accessory to the surface below and
 * records that pose, restores the last recorded surface pose and adds it back there, or restores
 * the icon pose. Each path reports the new state through SetState, and the two returns also fire
 * their own callbacks.
 */
using UnityEngine;

/// <summary>
/// Drives an accessory through its states as its handle is dragged and released. A valid drop is
/// added to the surface under it; an invalid one goes back to its last surface position, or to its
/// icon if it was never placed.
/// </summary>
public class DraggableObject : MonoBehaviour {
  public Accessory accessory;
  public gkDraggingHandle draggingHandle;

  public System.Action<EDraggableObjectState> onStateChange;
  public System.Action afterReturnToLastSurfacePosition;
  public System.Action onReturnToIcon;
  public System.Action onReturnToIconTransform;

  /// <summary>
  /// This matches the pose that SaveIconTransform records in Awake.
  /// </summary>
  private EDraggableObjectState m_eState = EDraggableObjectState.OnIcon;

  private Transform m_rIconParent;
  private Vector3 m_f3IconLocalPosition;
  private Quaternion m_oIconLocalRotation;
  private Vector3 m_f3IconLocalScale;

  /// <summary>
  /// Stays null until the first valid drop, so an invalid drop before then goes back to the icon.
  /// </summary>
  private BuildingSurface m_rLastSurface;
  private Transform m_rLastSurfaceParent;
  private Vector3 m_f3LastSurfaceLocalPosition;
  private Quaternion m_oLastSurfaceLocalRotation;

  public EDraggableObjectState DraggableObjectState { get { return m_eState; } }

  private void Awake() {
    draggingHandle.onStartDragging += OnStartDragging;
    draggingHandle.onStopDragging += OnStopDragging;
    // This is recorded before any drag, so ReturnToIcon always restores the starting pose.
    SaveIconTransform();
  }

  private void OnDestroy() {
    draggingHandle.onStartDragging -= OnStartDragging;
    draggingHandle.onStopDragging -= OnStopDragging;
  }

  private void OnStartDragging(gkDraggingHandle a_rDraggingHandle) {
    // A placed accessory leaves its surfaces while it is dragged; a ridge accessory leaves both
    // roofs through the first.
    while (accessory.Surfaces.Count > 0) {
      // The loop ends only once RemoveAccessory has emptied accessory.Surfaces.
      accessory.Surfaces[0].Accessories.RemoveAccessory(accessory);
    }
    SetState(EDraggableObjectState.Dragging);
  }

  private void OnStopDragging(gkDraggingHandle a_rDraggingHandle) {
    SurfaceDraggingInfos rSurfaceDraggingInfos = accessory.draggingController.surfaceDraggingInfos;
    BuildingSurface rSurface = rSurfaceDraggingInfos.Surface;

    // Being over a surface is not enough: IsPlacementValid must also accept it there.
    if (rSurfaceDraggingInfos.IsOnSurface && accessory.IsPlacementValid(rSurface)) {
      rSurface.Accessories.AddAccessory(accessory);
      // Recorded after AddAccessory, so the saved parent and pose are the ones the accessory has
      // once added.
      SaveLastSurfaceTransform(rSurface);
      SetState(EDraggableObjectState.OnSurface);
    } else if (m_rLastSurface != null) {
      Transform rTransform = accessory.transform;
      rTransform.parent = m_rLastSurfaceParent;
      rTransform.localPosition = m_f3LastSurfaceLocalPosition;
      rTransform.localRotation = m_oLastSurfaceLocalRotation;
      // The dragging infos are pointed back at the last surface before the accessory is added to
      // it again.
      rSurfaceDraggingInfos.ReinitializeInfos(m_rLastSurface);
      m_rLastSurface.Accessories.AddAccessory(accessory);
      SetState(EDraggableObjectState.OnSurface);
      if (afterReturnToLastSurfacePosition != null) {
        afterReturnToLastSurfacePosition();
      }
    } else {
      ReturnToIcon();
    }
  }

  private void ReturnToIcon() {
    Transform rTransform = accessory.transform;
    rTransform.parent = m_rIconParent;
    rTransform.localPosition = m_f3IconLocalPosition;
    rTransform.localRotation = m_oIconLocalRotation;
    // Only this restore resets the scale; the return to the last surface keeps the current scale.
    rTransform.localScale = m_f3IconLocalScale;
    SetState(EDraggableObjectState.OnIcon);
    if (onReturnToIcon != null) {
      onReturnToIcon();
    }
    if (onReturnToIconTransform != null) {
      onReturnToIconTransform();
    }
  }

  private void SaveIconTransform() {
    Transform rTransform = accessory.transform;
    m_rIconParent = rTransform.parent;
    m_f3IconLocalPosition = rTransform.localPosition;
    m_oIconLocalRotation = rTransform.localRotation;
    m_f3IconLocalScale = rTransform.localScale;
  }

  private void SaveLastSurfaceTransform(BuildingSurface a_rSurface) {
    Transform rTransform = accessory.transform;
    m_rLastSurface = a_rSurface;
    m_rLastSurfaceParent = rTransform.parent;
    m_f3LastSurfaceLocalPosition = rTransform.localPosition;
    m_oLastSurfaceLocalRotation = rTransform.localRotation;
  }

  private void SetState(EDraggableObjectState a_eState) {
    // Calls with the current state are ignored, so onStateChange fires only on a real change.
    if (m_eState != a_eState) {
      m_eState = a_eState;
      if (onStateChange != null) {
        onStateChange(m_eState);
      }
    }
  }
}
