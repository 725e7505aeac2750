using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Under a gutter, the top of a side wall is out of reach of the accessories that forbid it. A
/// side wall has a gutter when the building has its rain water system: on a double pitch roof
/// both side walls have one, on a single pitch roof only the lower one.
/// </summary>
public static class ForbiddenSpaceUnderGutter {
  private const float mc_fHeightTolerance = 0.0001f;

  /// <summary>
  /// Parameters_ForbiddenZone's height under the gutter.
  /// </summary>
  public static float ForbiddenHeightUnderGutter { get { return Parameters_ForbiddenZone.Instance.ForbiddenHeightUnderGutter; } }

  public static bool IsSurfaceUnderGutter(BuildingSurface a_rSurface) {
    if (a_rSurface == null || a_rSurface.surfaceType != ESurfaceType.SideWall) {
      return false;
    }

    BuildingShapeAndDimensions rShapeAndDimensions = BuildingShapeAndDimensions.Instance;
    if (rShapeAndDimensions.RainWaterSystem == false) {
      return false;
    }

    if (rShapeAndDimensions.RoofType == ERoofType.SinglePitch) {
      // The single pitch drains towards its lower eave.
      switch (a_rSurface.surface) {
        case ESurface.Left:
          return rShapeAndDimensions.Height <= rShapeAndDimensions.RightHeight;
        case ESurface.Right:
          return rShapeAndDimensions.RightHeight <= rShapeAndDimensions.Height;
      }
    }

    return true;
  }

  /// <summary>
  /// True when the dragged accessory forbids the space under the gutter and is on a side wall that
  /// has a gutter.
  /// </summary>
  public static bool IsSpaceUnderGutterForbidden(SurfaceDraggingInfos a_rSurfaceDraggingInfos) {
    if (a_rSurfaceDraggingInfos == null || a_rSurfaceDraggingInfos.forbidSpaceUnderGutter == false) {
      return false;
    }

    return IsSurfaceUnderGutter(a_rSurfaceDraggingInfos.Surface);
  }

  /// <summary>
  /// When the space under the gutter is forbidden, lowers the bay's outline by the forbidden
  /// height: every vertex above the outline's bottom comes down by it, never below the bottom, so
  /// a bay 0 to 4 high becomes 0 to 3.8. Until EndConstraintOnSurfaceMinusForbiddenUnderGutterSpace
  /// is called with the result, the bay's Polygon.polygon2D.Vertices hold the lowered outline.
  /// Returns null, leaving the outline whole, when the space is not forbidden.
  /// </summary>
  public static SurfaceMinusForbiddenUnderGutterSpace BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(BuildingSurfaceBay a_rBay, SurfaceDraggingInfos a_rSurfaceDraggingInfos) {
    if (a_rBay == null || IsSpaceUnderGutterForbidden(a_rSurfaceDraggingInfos) == false) {
      return null;
    }

    gkPolygon2D rPolygon2D = a_rBay.Polygon.polygon2D;
    List<Vector2> rVertices = rPolygon2D.Vertices;
    if (rVertices.Count == 0) {
      return null;
    }

    SurfaceMinusForbiddenUnderGutterSpace oSurfaceMinusForbiddenSpace = new SurfaceMinusForbiddenUnderGutterSpace(rPolygon2D, new List<Vector2>(rVertices));

    float fBottom = rVertices[0].y;
    foreach (Vector2 f2Vertex in rVertices) {
      fBottom = Mathf.Min(fBottom, f2Vertex.y);
    }

    float fForbiddenHeight = ForbiddenHeightUnderGutter;
    for (int iVertex = 0; iVertex < rVertices.Count; ++iVertex) {
      Vector2 f2Vertex = rVertices[iVertex];
      if (f2Vertex.y > fBottom + mc_fHeightTolerance) {
        f2Vertex.y = Mathf.Max(fBottom, f2Vertex.y - fForbiddenHeight);
        rVertices[iVertex] = f2Vertex;
      }
    }

    return oSurfaceMinusForbiddenSpace;
  }

  /// <summary>
  /// Gives the outline lowered by the Begin call back whole. Null does nothing.
  /// </summary>
  public static void EndConstraintOnSurfaceMinusForbiddenUnderGutterSpace(SurfaceMinusForbiddenUnderGutterSpace a_rSurfaceMinusForbiddenUnderGutterSpace) {
    if (a_rSurfaceMinusForbiddenUnderGutterSpace != null) {
      a_rSurfaceMinusForbiddenUnderGutterSpace.Restore();
    }
  }
}
