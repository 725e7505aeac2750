using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of the constraints that hold a size handle while it is dragged. What it reads comes
/// from the handle and from the selected accessory's dragging infos.
/// </summary>
public abstract class HandleDraggingConstraint : MonoBehaviour {
  public SizeHandle sizeHandle;

  public SizeHandle SizeHandle { get { return sizeHandle; } }
  public gkDraggingHandle DraggingHandle { get { return sizeHandle.draggingHandle; } }
  public Transform DraggedTransform { get { return sizeHandle.transform; } }
  public Accessory SelectedAccessory { get { return sizeHandle.selectedAccessory; } }
  public BuildingSurface Surface { get { return SelectedAccessory.draggingController.surfaceDraggingInfos.Surface; } }
  public BuildingSurfaceBay Bay { get { return SelectedAccessory.draggingController.bayDraggingInfos.Bay; } }

  public InterGirtsArea InterGirtsArea { get { return SelectedAccessory.draggingController.InterGirtsArea; } }

  public List<InterGirtsArea> BaysInterGirtsAreaList { get { return SelectedAccessory.draggingController.interGirtsAreasDraggingInfos.BaysInterGirtsAreaList; } }
}
