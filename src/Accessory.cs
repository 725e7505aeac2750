using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The root of an accessory. It plugs its plugins, then initializes its components, once, and
/// keeps the surfaces it is placed on.
/// </summary>
public class Accessory : MonoBehaviour {
  public AccessorySize size;
  public DraggableObject draggableObject;
  public AccessoryDraggingController draggingController;
  public DuplicatedAccessoryState duplicatedAccessoryState;
  public gkPolygonShape polygonShape;
  public AccessoryTypeParameters accessoryParameters = new AccessoryTypeParameters();
  public AccessorySelectionParameters accessorySelectionParameters = new AccessorySelectionParameters();

  [HideInInspector]
  public DropValidators dropValidators;
  [HideInInspector]
  public WindowRowParameters windowRowParameters;

  public System.Action onRemoveFromSurface;

  private List<BuildingSurface> m_oSurfaces = new List<BuildingSurface>();
  private bool m_bInitialized = false;

  public List<BuildingSurface> Surfaces { get { return m_oSurfaces; } }

  public bool IsARidgePoleAccessory { get { return draggingController.snapOnRidgePole != null; } }

  /// <summary>
  /// Without DropValidators every placement is valid.
  /// </summary>
  public bool IsPlacementValid(BuildingSurface a_rSurface) {
    if (dropValidators == null) {
      return true;
    }
    return dropValidators.IsPlacementValid(a_rSurface);
  }

  public void OnAddToSurface(BuildingSurface a_rSurface) {
    m_oSurfaces.Add(a_rSurface);
  }

  public void OnRemoveFromSurface(BuildingSurface a_rSurface) {
    m_oSurfaces.Remove(a_rSurface);
    if (onRemoveFromSurface != null) {
      onRemoveFromSurface();
    }
  }

  /// <summary>
  /// A placed accessory can be dragged only while its surface is edited.
  /// </summary>
  public void StartSurfaceEditing() {
    draggableObject.draggingHandle.enabled = true;
  }

  public void StopSurfaceEditing() {
    draggableObject.draggingHandle.enabled = false;
  }

  /// <summary>
  /// Plugs every plugin, then initializes every component of the accessory, once. The factory
  /// calls it as soon as the accessory exists; Start calls it for an accessory made otherwise.
  /// </summary>
  public void Initialize() {
    if (m_bInitialized) {
      return;
    }
    m_bInitialized = true;

    foreach (AccessoryPlugin rPlugin in GetComponentsInChildren<AccessoryPlugin>(true)) {
      rPlugin.Plug(this);
    }
    foreach (AccessoryComponent rComponent in GetComponentsInChildren<AccessoryComponent>(true)) {
      rComponent.InitializeAccessoryComponent();
    }
  }

  private void Start() {
    Initialize();
  }
}
