// The roof accessories' prefabs: a skylight centred on a panel, a vent placed by thirds of a panel
// and a ridge vent laid on the ridge pole, wired as their prefabs would be.
using UnityEngine;

public static partial class SceneBuilder {
  /// <summary>
  /// The roof accessories' types and prefabs, under the inactive prefabs' holder.
  /// </summary>
  private static void BuildRoofAccessories(Scene a_oScene, Transform a_rPrefabs) {
    Parameters_Accessories rParameters = Parameters_Accessories.Instance;
    rParameters.accessoriesParameters.Add(AccessoryType("skylight", 1f, 1f, 1f, 6f));
    rParameters.accessoriesParameters.Add(AccessoryType("vent", 1f, 1f, 1f, 1f));
    rParameters.accessoriesParameters.Add(AccessoryType("ridgevent", 1f, 4f, 1f, 1f));
    a_oScene.prefabs["skylight"] = BuildSkylight(a_oScene, a_rPrefabs);
    a_oScene.prefabs["vent"] = BuildVent(a_oScene, a_rPrefabs);
    a_oScene.prefabs["ridgevent"] = BuildRidgeVent(a_oScene, a_rPrefabs);
  }

  /// <summary>
  /// A skylight, one roof panel wide: centred on a panel, kept a panel from the sides, and keeping
  /// a translucent zone a panel wide on each side.
  /// </summary>
  private static Accessory BuildSkylight(Scene a_oScene, Transform a_rPrefabs) {
    Accessory rSkylight = BuildAccessoryBase(a_oScene, a_rPrefabs, "skylight", new Vector2(1f, 3f));
    AccessoryDraggingController rController = rSkylight.draggingController;
    DraggingConstraint_SurfacePanel rPanel = rSkylight.gameObject.AddComponent<DraggingConstraint_SurfacePanel>();
    rPanel.accessoryDraggingController = rController;
    rPanel.surfaceDraggingConstraint = rController.surfaceDraggingInfos;
    DraggingConstraint_KeepOnePanelFromSide rKeep = rSkylight.gameObject.AddComponent<DraggingConstraint_KeepOnePanelFromSide>();
    rKeep.accessoryDraggingController = rController;
    rKeep.surfaceDraggingConstraint = rController.surfaceDraggingInfos;
    rKeep.draggingMover = rController.surfaceDraggingInfos.draggingMover;
    AddSurfaceZone(rSkylight, DraggingModifier_AddSurfaceForbiddenZone.EForbiddenZoneType.Translucide);

    DropValidators rDropValidators = AddDropValidators(rSkylight);
    AddValidator<CantDropOnOnePanelFromSide>(rDropValidators);
    AddValidator<CantDropOnSurfaceForbiddenZone>(rDropValidators);
    AddValidator<CantDropOnOtherAccessory>(rDropValidators);
    AddValidityAndDisplay(rSkylight);
    return rSkylight;
  }

  /// <summary>
  /// A vent whose side snaps to a third of a panel; it is refused within a panel of the sides.
  /// </summary>
  private static Accessory BuildVent(Scene a_oScene, Transform a_rPrefabs) {
    Accessory rVent = BuildAccessoryBase(a_oScene, a_rPrefabs, "vent", new Vector2(1f, 1f));
    DraggingConstraint_ThirdOfAPanel rThirds = rVent.gameObject.AddComponent<DraggingConstraint_ThirdOfAPanel>();
    rThirds.accessoryDraggingController = rVent.draggingController;
    rThirds.surfaceDraggingConstraint = rVent.draggingController.surfaceDraggingInfos;

    DropValidators rDropValidators = AddDropValidators(rVent);
    AddValidator<CantDropOnOnePanelFromSide>(rDropValidators);
    AddValidator<CantDropOnSurfaceForbiddenZone>(rDropValidators);
    AddValidator<CantDropOnOtherAccessory>(rDropValidators);
    AddValidityAndDisplay(rVent);
    return rVent;
  }

  /// <summary>
  /// A ridge vent: it enters a roof near the ridge pole, lies along it, and keeps the roof below it
  /// free, with the clearance beside it that its own test pads.
  /// </summary>
  private static Accessory BuildRidgeVent(Scene a_oScene, Transform a_rPrefabs) {
    Accessory rRidgeVent = BuildAccessoryBase(a_oScene, a_rPrefabs, "ridgevent", new Vector2(2f, 1f));
    AccessoryDraggingController rController = rRidgeVent.draggingController;
    rController.surfaceDraggingInfos.enterAndExitMode = SurfaceDraggingInfos.EEnterAndExitSurfaceMode.RidgePole;
    rController.snapOnRidgePole = rRidgeVent.gameObject.AddComponent<DraggingConstraint_SnapAndParentOnRidgePole>();
    rController.snapOnRidgePole.surfaceDraggingInfos = rController.surfaceDraggingInfos;
    AddSurfaceZone(rRidgeVent, DraggingModifier_AddSurfaceForbiddenZone.EForbiddenZoneType.RidgePoleAccessory);

    DropValidators rDropValidators = AddDropValidators(rRidgeVent);
    AddValidator<CantDropOnSurfaceForbiddenZone>(rDropValidators).useAccessoryForbiddenZone = true;
    AddValidator<CantDropOnOtherAccessory>(rDropValidators);
    AddValidityAndDisplay(rRidgeVent);
    return rRidgeVent;
  }

  private static void AddSurfaceZone(Accessory a_rAccessory, DraggingModifier_AddSurfaceForbiddenZone.EForbiddenZoneType a_eType) {
    DraggingModifier_AddSurfaceForbiddenZone rZone = a_rAccessory.gameObject.AddComponent<DraggingModifier_AddSurfaceForbiddenZone>();
    rZone.accessoryDraggingController = a_rAccessory.draggingController;
    rZone.surfaceDragger = a_rAccessory.draggingController.surfaceDraggingInfos;
    rZone.forbiddenZoneType = a_eType;
  }
}
