using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Under a gutter, the top of a side wall is out of reach of the accessories that forbid it. A
/// side wall has a gutter when the building has its rain water system: on a double pitch roof
/// both side walls have one, on a single pitch roof only the lower one.
/// </summary>
public static class ForbiddenSpaceUnderGutter {
  /// <summary>
  /// Parameters_ForbiddenZone's height under the gutter.
  /// </summary>
  public static float ForbiddenHeightUnderGutter { get { return Parameters_ForbiddenZone.Instance.ForbiddenHeightUnderGutter; } }

  public static bool IsSurfaceUnderGutter(BuildingSurface a_rSurface) {
    if (a_rSurface.surfaceType != ESurfaceType.SideWall) {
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
    if (a_rSurfaceDraggingInfos.forbidSpaceUnderGutter == false) {
      return false;
    }

    return IsSurfaceUnderGutter(a_rSurfaceDraggingInfos.Surface);
  }

  /// <summary>
  /// When the space under the gutter is forbidden, lowers the bay's outline by the forbidden
  /// height, never below its bottom (y = 0), so a bay 0 to 4 high becomes 0 to 3.8. Until
  /// EndConstraintOnSurfaceMinusForbiddenUnderGutterSpace is called with the result, the bay's
  /// Polygon.polygon2D.Vertices hold the lowered outline. Returns null, leaving the outline whole,
  /// when the space is not forbidden.
  /// </summary>
  public static SurfaceMinusForbiddenUnderGutterSpace BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace(BuildingSurfaceBay a_rBay, SurfaceDraggingInfos a_rSurfaceDraggingInfos) {
    if (IsSpaceUnderGutterForbidden(a_rSurfaceDraggingInfos) == false) {
      return null;
    }

    List<Vector2> rVertices = a_rBay.Polygon.polygon2D.Vertices;
    SurfaceMinusForbiddenUnderGutterSpace oSurfaceMinusForbiddenSpace = new SurfaceMinusForbiddenUnderGutterSpace(rVertices);
    for (int iVertex = 0; iVertex < rVertices.Count; ++iVertex) {
      rVertices[iVertex] = new Vector2(rVertices[iVertex].x, Mathf.Max(0f, rVertices[iVertex].y - ForbiddenHeightUnderGutter));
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
