using UnityEngine;

/// <summary>
/// The whole surface's counterpart of HandleDraggingConstraint_SnapOnStud's bay bounds.
/// </summary>
public class HandleDraggingConstraint_SnapOnSurfaceStuds : HandleDraggingConstraint {
  /// <summary>
  /// The surface outline's width is read at the accessory's bottom and top edges, in the
  /// surface's frame, and the narrower span wins.
  /// </summary>
  public static void GetWidthBounds(Accessory a_rAccessory, BuildingSurface a_rSurface, out float a_fLeft, out float a_fRight) {
    throw new System.NotImplementedException();
  }
}
