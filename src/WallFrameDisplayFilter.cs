/*
 * Holds serializable display settings for wall frames: show or hide modes per element, an optional
 * frame line color override, and arrow and handle visibility. MustDisplayArrow decides per arrow
 * type, and the static Copy methods write one settings object into an existing other one, field by
 * field.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FrameColorOverride {
  public bool overrideColor = false;
  public Color color = Color.cyan;

  public Color GetColor(Color a_oDefaultColor) {
    if (overrideColor == true) {
      return color;
    }
    return a_oDefaultColor;
  }

  /// <summary>
  /// Writes into the existing target instance rather than replacing it, so the target must not be
  /// null.
  /// </summary>
  public static void Copy(FrameColorOverride a_rFrom, ref FrameColorOverride a_rTo) {
    a_rTo.overrideColor = a_rFrom.overrideColor;
    a_rTo.color = a_rFrom.color;
  }
}

[System.Serializable]
public class WallFrameDisplayFilter {
  public EGirtDisplayMode girt;
  public EStudDisplayMode stud;
  public ELineDisplayMode panel;
  public ELineDisplayMode onePanelFromSide = ELineDisplayMode.Hide;
  public EZoneDisplayMode girtZone;
  public EZoneDisplayMode accessoryZone;
  public EZoneDisplayMode surfaceForbiddenZone = EZoneDisplayMode.Hide;
  public EZoneDisplayMode columnZone;
  public ELineDisplayMode underGutter;
  public FrameColorOverride frameLineColorOverride = new FrameColorOverride();
  public bool displayPositionArrows = true;
  public bool displaySizeArrows = true;
  public List<ESelectionHandleType> hiddenHandles = new List<ESelectionHandleType>();

  /// <summary>
  /// Width and Height depend only on displaySizeArrows and never read the accessory. Position
  /// arrows also need the placement referential to allow that axis, e.g. displayPositionArrows true
  /// with canBePlacedVertically false gives false for PositionY. Any other type gives false.
  /// </summary>
  public bool MustDisplayArrow(EArrowDimensionType a_eArrowDimensionType, Accessory a_rAccessory) {
    switch (a_eArrowDimensionType) {
      case EArrowDimensionType.Width:
      case EArrowDimensionType.Height:
        return displaySizeArrows;
      case EArrowDimensionType.PositionX:
        return displayPositionArrows && a_rAccessory.accessorySelectionParameters.placementReferential.canBePlacedHorizontally;
      case EArrowDimensionType.PositionY:
        return displayPositionArrows && a_rAccessory.accessorySelectionParameters.placementReferential.canBePlacedVertically;
      default:
        return false;
    }
  }

  public static void Copy(WallFrameDisplayFilter a_rFrom, ref WallFrameDisplayFilter a_rTo) {
    a_rTo.girt = a_rFrom.girt;
    a_rTo.stud = a_rFrom.stud;
    a_rTo.panel = a_rFrom.panel;
    a_rTo.onePanelFromSide = a_rFrom.onePanelFromSide;
    a_rTo.underGutter = a_rFrom.underGutter;
    a_rTo.girtZone = a_rFrom.girtZone;
    a_rTo.accessoryZone = a_rFrom.accessoryZone;
    a_rTo.surfaceForbiddenZone = a_rFrom.surfaceForbiddenZone;
    a_rTo.columnZone = a_rFrom.columnZone;

    // The color override and the handle list are copied into the target's own objects, so the two
    // filters share no reference afterwards.
    FrameColorOverride.Copy(a_rFrom.frameLineColorOverride, ref a_rTo.frameLineColorOverride);
    a_rTo.displayPositionArrows = a_rFrom.displayPositionArrows;
    a_rTo.displaySizeArrows = a_rFrom.displaySizeArrows;
    a_rTo.hiddenHandles.Clear();
    a_rTo.hiddenHandles.AddRange(a_rFrom.hiddenHandles);
  }
}
