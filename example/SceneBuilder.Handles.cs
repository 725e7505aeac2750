// The size handles of the selected accessory: one a side, each held by its constraints.
using UnityEngine;

public partial class Scene {
  public SizeHandles sizeHandles;
}

public static partial class SceneBuilder {
  /// <summary>
  /// Each handle takes the scene camera, so this runs after BuildAccessories has set it.
  /// </summary>
  private static void BuildHandles(Scene a_oScene) {
    a_oScene.sizeHandles = Add<SizeHandles>("SizeHandles");
    foreach (ESelectionHandleType eType in new[] { ESelectionHandleType.Left, ESelectionHandleType.Right, ESelectionHandleType.Top, ESelectionHandleType.Bottom }) {
      GameObject oHandle = new GameObject("SizeHandle" + eType);
      oHandle.transform.parent = a_oScene.sizeHandles.transform;
      gkDraggingHandle rDraggingHandle = oHandle.AddComponent<gkDraggingHandle>();
      gkDraggingMover rMover = oHandle.AddComponent<gkDraggingMover>();
      rMover.draggingHandle = rDraggingHandle;
      rMover.transformToDrag = oHandle.transform;
      rMover.draggingMovementCamera = a_oScene.camera;
      // Left and right take the two stud snaps; top and bottom take the two girt snaps. The
      // constraints are added before the SizeHandle exists.
      HandleDraggingConstraint[] rConstraints = eType == ESelectionHandleType.Left || eType == ESelectionHandleType.Right
        ? new HandleDraggingConstraint[] { oHandle.AddComponent<HandleDraggingConstraint_SnapOnStud>(), oHandle.AddComponent<HandleDraggingConstraint_SnapOnSurfaceStuds>() }
        : new HandleDraggingConstraint[] { oHandle.AddComponent<HandleDraggingConstraint_SnapOnGirt>(), oHandle.AddComponent<HandleDraggingConstraint_SnapOnSurfaceGirts>() };
      SizeHandle rSizeHandle = oHandle.AddComponent<SizeHandle>();
      rSizeHandle.handleType = eType;
      rSizeHandle.draggingHandle = rDraggingHandle;
      // The constraints get their SizeHandle only now, after it is created, which is why the array
      // is kept.
      foreach (HandleDraggingConstraint rConstraint in rConstraints) {
        rConstraint.sizeHandle = rSizeHandle;
      }
      // The list order is Left, Right, Top, Bottom.
      a_oScene.sizeHandles.sizeHandles.Add(rSizeHandle);
    }
  }
}
