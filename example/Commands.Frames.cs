// Commands of the wall frames: girts, inter-girts areas, studs, forbidden zones and their display.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public partial class Commands {
  private void RegisterFramesCommands() {
    m_oCommands["wallframes"] = ShowFrames;
  }

  /// <summary>
  /// wallframes SURFACE [DISPLAY MODE]... [override]: shows the surface's frames through the
  /// renderer, with a filter whose DISPLAY (girt, stud, panel, onePanelFromSide, girtZone,
  /// accessoryZone, surfaceForbiddenZone, columnZone, underGutter) is set to MODE (show, highlight
  /// or hide); override turns on the frame line colour override. Prints each bay's girts and
  /// inter-girts areas with their studs, the surface's forbidden zones, then what is shown.
  /// </summary>
  private void ShowFrames(string[] a_sArgs) {
    ESurface eSurface = Enum<ESurface>(a_sArgs, 1);
    BuildingSurface rSurface = m_oScene.Surface(eSurface);
    if (rSurface == null) {
      throw new CommandException("a single pitch roof has no " + eSurface);
    }
    WallFrameDisplayFilter oFilter = new WallFrameDisplayFilter();
    for (int iArg = 2; iArg < a_sArgs.Length; iArg += 2) {
      if (a_sArgs[iArg] == "override") {
        oFilter.frameLineColorOverride.overrideColor = true;
        --iArg;
        continue;
      }
      FieldInfo rField = typeof(WallFrameDisplayFilter).GetField(a_sArgs[iArg], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
      if (rField == null || !rField.FieldType.IsEnum) {
        throw new CommandException("'" + a_sArgs[iArg] + "' is not girt, stud, panel, onePanelFromSide, girtZone, accessoryZone, surfaceForbiddenZone, columnZone, underGutter or override");
      }
      object oMode;
      if (!System.Enum.TryParse(rField.FieldType, Word(a_sArgs, iArg + 1), true, out oMode) || !System.Enum.IsDefined(rField.FieldType, oMode)) {
        throw new CommandException("'" + a_sArgs[iArg + 1] + "' is not show, highlight or hide");
      }
      rField.SetValue(oFilter, oMode);
    }
    m_oScene.wallFramesRenderer.Display(rSurface, oFilter);

    List<BuildingSurfaceBay> rBays = rSurface.Bays.BayList;
    m_oOutput.WriteLine(eSurface + ": " + rSurface.surfaceType + " " + F(rSurface.Polygon.ComputeLocalWidth()) + " x " + F(rSurface.Polygon.ComputeLocalHeight()) + ", bays " + rBays.Count);
    foreach (BuildingSurfaceBay rBay in rBays) {
      float fBayX = rBay.transform.localPosition.x;
      string sGirts = string.Join(" ", WallFrames.Instance.GetGirts(rSurface, rBay).GirtList.Select(rGirt => F(rGirt.Anchor.Max)));
      string sAreas = string.Join(" ", WallFrames.Instance.GetInterGirtsAreas(rSurface, rBay).InterGirtsAreaList.Select(rArea => F(rArea.Bottom) + ".." + F(rArea.Top)
        + string.Concat(rArea.Studs.StudsList.Select(rStud => " [" + rStud.Accessory.name + " " + F(rStud.Anchor.Min) + ".." + F(rStud.Anchor.Max) + "]"))));
      m_oOutput.WriteLine("bay " + rBays.IndexOf(rBay) + " x " + F(fBayX) + ".." + F(fBayX + rBay.bayLength) + ": girts " + sGirts + "; areas " + sAreas);
    }
    List<SurfaceForbiddenZone> rZones = WallFrames.Instance.GetSurfaceForbiddenZones(rSurface).ForbiddenZonesList;
    m_oOutput.WriteLine("zones:" + (rZones.Count == 0 ? " none" : string.Concat(rZones.Select(rZone => " " + rZone.Accessory.name + " " + Span(rZone.RectangleBounds)))));
    foreach (IGrouping<EWallFrameDisplayedItemType, WallFrameDisplayedItem> rGroup in m_oScene.wallFramesRenderer.DisplayedItems.GroupBy(rItem => rItem.Type)) {
      Rect oAll = Rect.MinMaxRect(rGroup.Min(rItem => rItem.Bounds.xMin), rGroup.Min(rItem => rItem.Bounds.yMin), rGroup.Max(rItem => rItem.Bounds.xMax), rGroup.Max(rItem => rItem.Bounds.yMax));
      Color oColor = rGroup.First().Color;
      m_oOutput.WriteLine("shown " + rGroup.Key + " " + rGroup.Count() + " " + Span(oAll) + " colour " + F(oColor.r) + "," + F(oColor.g) + "," + F(oColor.b) + "," + F(oColor.a));
    }
  }

  private static string Span(Rect a_oRect) {
    return "x " + F(a_oRect.xMin) + ".." + F(a_oRect.xMax) + " y " + F(a_oRect.yMin) + ".." + F(a_oRect.yMax);
  }
}
