using UnityEngine;

/// <summary>
/// The whole surface's counterpart of HandleDraggingConstraint_SnapOnStud's bay bounds.
/// </summary>
public class HandleDraggingConstraint_SnapOnSurfaceStuds : HandleDraggingConstraint {
  private const float mc_fTolerance = 0.1f;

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
