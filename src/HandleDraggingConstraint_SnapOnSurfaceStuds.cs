using UnityEngine;

/// <summary>
/// The whole surface's counterpart of HandleDraggingConstraint_SnapOnStud: holds the horizontal
/// handles of an accessory across bays within the surface's outline and off the other accessories'
/// bands at its heights.
/// </summary>
public class HandleDraggingConstraint_SnapOnSurfaceStuds : HandleDraggingConstraint {
  private const float mc_fTolerance = 0.1f;

  private void LateUpdate() {
    if (DraggingHandle.IsDragging && SizeHandle.IsHorizontal) {
      float fLeft, fRight;
      GetBounds(SelectedAccessory, Surface, out fLeft, out fRight);
      Vector3 f3LocalPosition = Surface.Origin.InverseTransformPoint(DraggedTransform.position);
      f3LocalPosition.x = Mathf.Clamp(f3LocalPosition.x, fLeft, fRight);
      DraggedTransform.position = Surface.Origin.TransformPoint(f3LocalPosition);
    }
  }

  /// <summary>
  /// The outline's width bounds, narrowed by the first and last columns and by the other
  /// accessories' bands in the inter-girts areas at the accessory's heights, in every bay, with the
  /// zone's thickness kept from them, as CantDropOnFirstAndLastColumn and CantDropOnSurfaceStuds
  /// ask. A band bounds the side it lies on from the accessory's centre. In the surface's frame.
  /// </summary>
  public static void GetBounds(Accessory a_rAccessory, BuildingSurface a_rSurface, out float a_fLeft, out float a_fRight) {
    GetWidthBounds(a_rAccessory, a_rSurface, out a_fLeft, out a_fRight);
    float fX = a_rAccessory.transform.localPosition.x;
    float fThickness = Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness;
    float fColumnFace = Parameters_Columns.Instance.ColumnHalfWidth + fThickness;
    a_fLeft = Mathf.Max(a_fLeft, fColumnFace);
    a_fRight = Mathf.Min(a_fRight, a_rSurface.Polygon.ComputeLocalWidth() - fColumnFace);
    foreach (InterGirtsArea rArea in a_rAccessory.draggingController.interGirtsAreasDraggingInfos.HorizontalInterGirtsAreaList) {
      float fBayX = rArea.Bay.transform.localPosition.x;
      Stud rOwnStud = rArea.GetAccessoryStud(a_rAccessory);
      foreach (Stud rStud in rArea.Studs.StudsList) {
        if (rStud != rOwnStud && rStud.Anchor.Max + fBayX <= fX) {
          a_fLeft = Mathf.Max(a_fLeft, rStud.Anchor.Max + fBayX + fThickness);
        } else if (rStud != rOwnStud && rStud.Anchor.Min + fBayX >= fX) {
          a_fRight = Mathf.Min(a_fRight, rStud.Anchor.Min + fBayX - fThickness);
        }
      }
    }
  }

  /// <summary>
  /// The surface outline's width is read at the accessory's bottom and top edges, in the
  /// surface's frame, and the narrower span wins.
  /// </summary>
  public static void GetWidthBounds(Accessory a_rAccessory, BuildingSurface a_rSurface, out float a_fLeft, out float a_fRight) {
    float fHalfHeight = a_rAccessory.size.Height * 0.5f;
    Vector3 f3LocalPosition = a_rSurface.Origin.InverseTransformPoint(a_rAccessory.transform.position);

    gkPolygon2D rPolygon = a_rSurface.Polygon.polygon2D;
    Vector2 f2Origin = a_rSurface.Origin.localPosition;
    float fPolygonWidth = a_rSurface.Polygon.ComputeLocalWidth();

    float fLeftBottom, fRightBottom;
    GetWidthBounds(rPolygon, f2Origin, f3LocalPosition.y - fHalfHeight, fPolygonWidth, out fLeftBottom, out fRightBottom);

    float fLeftTop, fRightTop;
    GetWidthBounds(rPolygon, f2Origin, f3LocalPosition.y + fHalfHeight, fPolygonWidth, out fLeftTop, out fRightTop);

    a_fLeft = Mathf.Max(fLeftTop, fLeftBottom);
    a_fRight = Mathf.Min(fRightTop, fRightBottom);
  }

  /// <summary>
  /// The rays start 0.1 outside each end of the surface and point inward, built in the polygon's
  /// frame by adding Origin's position; the hits are brought back by subtracting it.
  /// </summary>
  private static void GetWidthBounds(gkPolygon2D a_rPolygon2D, Vector2 a_f2Origin, float a_fHeight, float a_fPolygonWidth, out float a_fLeft, out float a_fRight) {
    Vector2 f2Intersect;

    Ray oRightRay = new Ray(new Vector2(-mc_fTolerance, a_fHeight) + a_f2Origin, Vector3.right);
    a_rPolygon2D.RaycastPerimeter(oRightRay, out f2Intersect);
    a_fLeft = f2Intersect.x - a_f2Origin.x;

    Ray oLeftRay = new Ray(new Vector2(a_fPolygonWidth + mc_fTolerance, a_fHeight) + a_f2Origin, Vector3.left);
    a_rPolygon2D.RaycastPerimeter(oLeftRay, out f2Intersect);
    a_fRight = f2Intersect.x - a_f2Origin.x;
  }
}
