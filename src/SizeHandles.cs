using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The size handles of the selected accessory, and its dimensions typed in: a typed size or
/// position goes through the constraint that holds the matching handle.
/// </summary>
public class SizeHandles : MonoBehaviour {
  public List<SizeHandle> sizeHandles = new List<SizeHandle>();

  private Accessory m_rSelectedAccessory;

  public Accessory SelectedAccessory { get { return m_rSelectedAccessory; } }

  public void Select(Accessory a_rAccessory) {
    m_rSelectedAccessory = a_rAccessory;
    foreach (SizeHandle rSizeHandle in sizeHandles) {
      rSizeHandle.Select(a_rAccessory);
    }
  }

  /// <summary>
  /// Within the type's range, then around the accessory's centre, as far as its bay's studs, zones
  /// and outline allow; across bays, as far as the columns, the other bands and the surface's
  /// outline allow.
  /// </summary>
  public void SetWidth(float a_fWidth) {
    a_fWidth = InRange(a_fWidth, m_rSelectedAccessory.accessoryParameters.AccessoryParameters.width);
    if (IsAcrossBays) {
      float fLeft, fRight;
      HandleDraggingConstraint_SnapOnSurfaceStuds.GetBounds(m_rSelectedAccessory, Surface, out fLeft, out fRight);
      float fX = m_rSelectedAccessory.transform.localPosition.x;
      m_rSelectedAccessory.size.Width = Mathf.Min(a_fWidth, 2f * Mathf.Min(fX - fLeft, fRight - fX));
    } else {
      m_rSelectedAccessory.size.Width = HandleDraggingConstraint_SnapOnStud.ComputeConstrainedSize(a_fWidth, m_rSelectedAccessory, Bay, InterGirtsArea);
    }
  }

  /// <summary>
  /// Within the type's range, then in a bay the height grows around the centre; across bays the
  /// bottom stays and the top is held.
  /// </summary>
  public void SetHeight(float a_fHeight) {
    a_fHeight = InRange(a_fHeight, m_rSelectedAccessory.accessoryParameters.AccessoryParameters.height);
    if (IsAcrossBays) {
      Transform rTransform = m_rSelectedAccessory.transform;
      Vector3 f3Position = rTransform.localPosition;
      float fBottom = f3Position.y - m_rSelectedAccessory.size.Extent.y;
      float fTop = HandleDraggingConstraint_SnapOnSurfaceGirts.ComputeConstrainedSize(a_fHeight, m_rSelectedAccessory, Surface, BaysInterGirtsAreaList);
      f3Position.y = (fBottom + fTop) * 0.5f;
      rTransform.localPosition = f3Position;
      m_rSelectedAccessory.size.Height = fTop - fBottom;
    } else {
      m_rSelectedAccessory.size.Height = HandleDraggingConstraint_SnapOnGirt.ComputeConstrainedSize(a_fHeight, m_rSelectedAccessory, Bay, InterGirtsArea);
    }
  }

  /// <summary>
  /// The left side, in the surface's frame, moves to the typed value as far as the bay allows, or
  /// across bays the surface's outline.
  /// </summary>
  public void SetPositionX(float a_fLeft) {
    Vector3 f3Position = m_rSelectedAccessory.transform.localPosition;
    float fHalfWidth = m_rSelectedAccessory.size.Extent.x;
    if (IsAcrossBays) {
      float fLeftBound, fRightBound;
      HandleDraggingConstraint_SnapOnSurfaceStuds.GetWidthBounds(m_rSelectedAccessory, Surface, out fLeftBound, out fRightBound);
      f3Position.x = Mathf.Clamp(a_fLeft, fLeftBound, fRightBound - 2f * fHalfWidth) + fHalfWidth;
    } else {
      float fBayX = Bay.transform.localPosition.x;
      float fLeft = a_fLeft - fBayX;
      if (a_fLeft < f3Position.x - fHalfWidth) {
        fLeft = HandleDraggingConstraint_SnapOnStud.ComputeConstrainedPositionMin(fLeft, m_rSelectedAccessory, Bay, InterGirtsArea);
      } else {
        fLeft = HandleDraggingConstraint_SnapOnStud.ComputeConstrainedPositionMax(fLeft, m_rSelectedAccessory, Bay, InterGirtsArea);
      }
      f3Position.x = fBayX + fLeft + fHalfWidth;
    }
    Place(f3Position);
  }

  /// <summary>
  /// The bottom moves to the typed height as far as the girts, zones and outline allow.
  /// </summary>
  public void SetPositionY(float a_fBottom) {
    Vector3 f3Position = m_rSelectedAccessory.transform.localPosition;
    float fHeight = m_rSelectedAccessory.size.Height;
    float fBottom = f3Position.y - fHeight * 0.5f;
    if (IsAcrossBays) {
      fBottom = a_fBottom < fBottom
        ? HandleDraggingConstraint_SnapOnSurfaceGirts.ComputeConstrainedPositionMin(a_fBottom, m_rSelectedAccessory, Surface, BaysInterGirtsAreaList)
        : HandleDraggingConstraint_SnapOnSurfaceGirts.ComputeConstrainedPositionMax(a_fBottom + fHeight, m_rSelectedAccessory, Surface, BaysInterGirtsAreaList);
    } else {
      fBottom = a_fBottom < fBottom
        ? HandleDraggingConstraint_SnapOnGirt.ComputeConstrainedPositionMin(a_fBottom, m_rSelectedAccessory, Bay, InterGirtsArea)
        : HandleDraggingConstraint_SnapOnGirt.ComputeConstrainedPositionMax(a_fBottom + fHeight, m_rSelectedAccessory, Bay, InterGirtsArea);
    }
    f3Position.y = fBottom + fHeight * 0.5f;
    Place(f3Position);
  }

  private static float InRange(float a_fValue, AccessoryDimension a_oDimension) {
    return Mathf.Clamp(a_fValue, a_oDimension.rangeMin, a_oDimension.RangeMax);
  }

  private bool IsAcrossBays { get { return m_rSelectedAccessory.draggingController.interGirtsAreasDraggingInfos != null; } }
  private BuildingSurface Surface { get { return m_rSelectedAccessory.draggingController.surfaceDraggingInfos.Surface; } }
  private BuildingSurfaceBay Bay { get { return m_rSelectedAccessory.draggingController.bayDraggingInfos.Bay; } }
  private List<InterGirtsArea> BaysInterGirtsAreaList { get { return m_rSelectedAccessory.draggingController.interGirtsAreasDraggingInfos.BaysInterGirtsAreaList; } }
  private InterGirtsArea InterGirtsArea { get { return m_rSelectedAccessory.draggingController.InterGirtsArea; } }

  /// <summary>
  /// Those that follow the placement recompute from the new position.
  /// </summary>
  private void Place(Vector3 a_f3Position) {
    m_rSelectedAccessory.transform.localPosition = a_f3Position;
    System.Action rOnPlacementChange = m_rSelectedAccessory.accessorySelectionParameters.placementReferential.onPlacementChange;
    if (rOnPlacementChange != null) {
      rOnPlacementChange();
    }
  }

  /// <summary>
  /// The side nearer the front goes to the typed value, turned by the position dimension into the
  /// surface's frame, then snaps to a third of a panel. A value out of the dimension's range or a
  /// refused placement leaves the accessory where it stood.
  /// </summary>
  public bool SetThirdsPosition(float a_fLeft) {
    DraggingConstraint_ThirdOfAPanel rThirds = m_rSelectedAccessory.GetComponent<DraggingConstraint_ThirdOfAPanel>();
    AccessoryDimension oDimension = rThirds.PositionDimension;
    if (a_fLeft < oDimension.rangeMin || a_fLeft > oDimension.RangeMax) {
      return false;
    }
    float fLeft = oDimension.localToWorld != null ? oDimension.localToWorld(a_fLeft) : a_fLeft;
    Transform rTransform = m_rSelectedAccessory.transform;
    Vector3 f3Previous = rTransform.localPosition;
    rTransform.localPosition = new Vector3(fLeft + m_rSelectedAccessory.size.Extent.x, f3Previous.y, f3Previous.z);
    rThirds.UpdateConstraint();
    bool bValid = m_rSelectedAccessory.IsPlacementValid(Surface);
    Place(bValid ? rTransform.localPosition : f3Previous);
    return bValid;
  }
}
