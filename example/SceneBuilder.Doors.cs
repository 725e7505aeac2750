// The door prefab: an accessory as wide as it needs, across bays, standing on the ground or on a
// standard girt height, snapped on the bays and the studs of the whole surface.
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder {
  /// <summary>
  /// The standard girt snap reads nothing but the surface, so it runs as the door is laid on the
  /// surface, before the infos: the bays and areas are then taken at the height the door lands.
  /// </summary>
  private static Accessory BuildDoor(Scene a_oScene, Transform a_rPrefabs) {
    Accessory rDoor = BuildAccessoryBase(a_oScene, a_rPrefabs, "door", new Vector2(3f, 2.1f));
    AccessoryDraggingController rController = rDoor.draggingController;
    SurfaceDraggingInfos rSurfaceDragger = rController.surfaceDraggingInfos;
    DraggingConstraint_SnapBottomOnStandardGirt rSnapBottom = rDoor.gameObject.AddComponent<DraggingConstraint_SnapBottomOnStandardGirt>();
    rSnapBottom.accessoryDraggingController = rController;
    rSnapBottom.surfaceDragger = rSurfaceDragger;

    DraggingInfosRefresher rRefresher = rDoor.gameObject.AddComponent<DraggingInfosRefresher>();
    rRefresher.surfaceDragger = rSurfaceDragger;
    BayDraggingInfos rBay = AddInfos<BayDraggingInfos>(rDoor);
    BaysDraggingInfos rBays = AddInfos<BaysDraggingInfos>(rDoor);
    InterGirtsAreasDraggingInfos rAreas = AddInfos<InterGirtsAreasDraggingInfos>(rDoor);
    rAreas.baysDraggingInfos = rBays;
    rController.interGirtsAreasDraggingInfos = rAreas;
    SurfaceStudsDraggingInfos rStuds = AddInfos<SurfaceStudsDraggingInfos>(rDoor);
    rStuds.bayDraggingInfos = rBay;
    rStuds.interGirtsAreasDraggingInfos = rAreas;
    rRefresher.draggingInfos = new List<DraggingInfos> { rBay, rBays, rAreas, rStuds };

    DraggingConstraint_SnapOnSurfaceStuds rSnapOnStuds = rDoor.gameObject.AddComponent<DraggingConstraint_SnapOnSurfaceStuds>();
    rSnapOnStuds.accessoryDraggingController = rController;
    rSnapOnStuds.surfaceDragger = rSurfaceDragger;
    rSnapOnStuds.surfaceStudsDraggingInfos = rStuds;
    DraggingModifier_AddInterGirtsAreasForbiddenZones rBands = rDoor.gameObject.AddComponent<DraggingModifier_AddInterGirtsAreasForbiddenZones>();
    rBands.accessoryDraggingController = rController;
    rBands.surfaceDragger = rSurfaceDragger;
    rBands.interGirtsAreasDraggingInfos = rAreas;
    rBands.surfaceStudsDraggingInfos = rStuds;
    DraggingModifier_AddSurfaceForbiddenZone rZone = rDoor.gameObject.AddComponent<DraggingModifier_AddSurfaceForbiddenZone>();
    rZone.accessoryDraggingController = rController;
    rZone.surfaceDragger = rSurfaceDragger;

    DraggingConstraint_LinkDimensionList rLink = rDoor.gameObject.AddComponent<DraggingConstraint_LinkDimensionList>();
    rLink.accessoryDraggingController = rController;
    rLink.surfaceDraggingInfos = rSurfaceDragger;

    DropValidators rDropValidators = AddDropValidators(rDoor);
    AddValidator<CantDropOnFirstAndLastColumn>(rDropValidators);
    AddValidator<CantDropOnSurfaceStuds>(rDropValidators);
    AddValidator<CantDropOnSurfaceForbiddenZone>(rDropValidators);
    AddValidator<CantDropOnOtherAccessory>(rDropValidators);
    AddValidityAndDisplay(rDoor);
    return rDoor;
  }
}
