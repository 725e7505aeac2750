using UnityEngine;

/// <summary>
/// Links an accessory to the dragging infos and constraints that place it.
/// </summary>
public class AccessoryDraggingController : MonoBehaviour {
  public Accessory accessory;
  public SurfaceDraggingInfos surfaceDraggingInfos;
  public BayDraggingInfos bayDraggingInfos;
  public GirtDraggingInfos girtDraggingInfos;
  public InterGirtsAreaDraggingInfos interGirtsAreaDraggingInfos;
  public InterGirtsAreasDraggingInfos interGirtsAreasDraggingInfos;
  public DraggingConstraint_SnapAndParentOnRidgePole snapOnRidgePole;

  public Accessory Accessory { get { return accessory; } }

  /// <summary>
  /// The inter-girt area the accessory stands in, null for an accessory across bays.
  /// </summary>
  public InterGirtsArea InterGirtsArea { get { return interGirtsAreaDraggingInfos == null ? null : interGirtsAreaDraggingInfos.InterGirtsArea; } }
}
