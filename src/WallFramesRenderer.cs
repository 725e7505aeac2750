using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the frames of one surface as a WallFrameDisplayFilter asks. Nothing is drawn here: each
/// Display call replaces DisplayedItems with what is shown, in the surface's frame (x along the
/// surface, y up).
/// </summary>
public class WallFramesRenderer : MonoBehaviour {
  private static WallFramesRenderer ms_oInstance;

  public Color girtColor = Color.blue;
  public Color studColor = new Color(0f, 0.5f, 1f, 1f);
  public Color panelLineColor = Color.gray;
  public Color onePanelFromSideLineColor = Color.green;
  public Color underGutterLineColor = Color.red;
  public Color girtZoneColor = new Color(0f, 0f, 1f, 0.25f);
  public Color accessoryZoneColor = new Color(0f, 1f, 1f, 0.25f);
  public Color surfaceForbiddenZoneColor = new Color(1f, 0f, 0f, 0.25f);
  public Color columnZoneColor = new Color(0.5f, 0.5f, 0.5f, 0.25f);
  public Color arrowColor = Color.black;
  public Color highlightColor = Color.yellow;

  private BuildingSurface m_rDisplayedSurface;
  private List<WallFrameDisplayedItem> m_oDisplayedItems = new List<WallFrameDisplayedItem>();

  /// <summary>
  /// Null until Awake has run on the first instance.
  /// </summary>
  public static WallFramesRenderer Instance { get { return ms_oInstance; } }

  /// <summary>
  /// The surface of the last Display call, or null.
  /// </summary>
  public BuildingSurface DisplayedSurface { get { return m_rDisplayedSurface; } }

  /// <summary>
  /// What the last Display call shows, in this order: bay by bay, each girt then its zone and each
  /// stud's two side lines then its accessory zone; the column zones; the panel lines; the
  /// one-panel-from-side lines; the surface forbidden zones; the under-gutter line; the arrows of
  /// each accessory on the surface. The list is replaced in place on each call.
  /// </summary>
  public List<WallFrameDisplayedItem> DisplayedItems { get { return m_oDisplayedItems; } }

  /// <summary>
  /// Replaces what is shown with the frames of a_rSurface. Lines (girts, studs, panel lines,
  /// one-panel-from-side lines, under-gutter line) take the filter's frame line colour override;
  /// anything in Highlight mode takes highlightColor; Hide shows nothing. A null surface or filter
  /// shows nothing.
  /// </summary>
  public void Display(BuildingSurface a_rSurface, WallFrameDisplayFilter a_rFilter) {
    m_oDisplayedItems.Clear();
    m_rDisplayedSurface = a_rSurface;

    if (a_rSurface == null || a_rFilter == null) {
      return;
    }

    float fSurfaceWidth = a_rSurface.Polygon.ComputeLocalWidth();
    float fSurfaceHeight = a_rSurface.Polygon.ComputeLocalHeight();

    DisplayBays(a_rSurface, a_rFilter, fSurfaceHeight);
    DisplayPanelLines(a_rSurface, a_rFilter, fSurfaceWidth, fSurfaceHeight);
    DisplaySurfaceForbiddenZones(a_rSurface, a_rFilter);
    DisplayUnderGutterLine(a_rSurface, a_rFilter, fSurfaceWidth, fSurfaceHeight);
    DisplayArrows(a_rSurface, a_rFilter);
  }

  private void Awake() {
    if (ms_oInstance == null) {
      ms_oInstance = this;
    } else {
      Debug.LogWarning("A singleton can only be instantiated once!");
      Destroy(gameObject);
      return;
    }
  }

  private void DisplayBays(BuildingSurface a_rSurface, WallFrameDisplayFilter a_rFilter, float a_fSurfaceHeight) {
    List<BuildingSurfaceBay> rBayList = a_rSurface.Bays.BayList;
    WallFrames rWallFrames = WallFrames.Instance;

    foreach (BuildingSurfaceBay rBay in rBayList) {
      float fBayX = rBay.transform.localPosition.x;

      if (rWallFrames != null) {
        Girts rGirts = rWallFrames.GetGirts(a_rSurface, rBay);
        if (rGirts != null) {
          foreach (Girt rGirt in rGirts.GirtList) {
            Rect oGirtBounds = new Rect(fBayX, rGirt.Anchor.Min, rBay.bayLength, rGirt.Anchor.Max - rGirt.Anchor.Min);
            AddLine(EWallFrameDisplayedItemType.Girt, IsShown(a_rFilter.girt), a_rFilter.girt == EGirtDisplayMode.Highlight, oGirtBounds, girtColor, a_rFilter, null);
            AddZone(EWallFrameDisplayedItemType.GirtZone, a_rFilter.girtZone, oGirtBounds, girtZoneColor, null);
          }
        }

        InterGirtsAreas rInterGirtsAreas = rWallFrames.GetInterGirtsAreas(a_rSurface, rBay);
        if (rInterGirtsAreas != null) {
          foreach (InterGirtsArea rInterGirtsArea in rInterGirtsAreas.InterGirtsAreaList) {
            float fAreaHeight = rInterGirtsArea.Top - rInterGirtsArea.Bottom;
            foreach (Stud rStud in rInterGirtsArea.Studs.StudsList) {
              float fStudMin = fBayX + rStud.Anchor.Min;
              float fStudMax = fBayX + rStud.Anchor.Max;
              bool bStudShown = IsShown(a_rFilter.stud);
              bool bStudHighlighted = a_rFilter.stud == EStudDisplayMode.Highlight;
              AddLine(EWallFrameDisplayedItemType.Stud, bStudShown, bStudHighlighted, new Rect(fStudMin, rInterGirtsArea.Bottom, 0f, fAreaHeight), studColor, a_rFilter, rStud.Accessory);
              AddLine(EWallFrameDisplayedItemType.Stud, bStudShown, bStudHighlighted, new Rect(fStudMax, rInterGirtsArea.Bottom, 0f, fAreaHeight), studColor, a_rFilter, rStud.Accessory);
              AddZone(EWallFrameDisplayedItemType.AccessoryZone, a_rFilter.accessoryZone, new Rect(fStudMin, rInterGirtsArea.Bottom, fStudMax - fStudMin, fAreaHeight), accessoryZoneColor, rStud.Accessory);
            }
          }
        }
      }
    }

    if (a_rFilter.columnZone != EZoneDisplayMode.Hide && rBayList.Count > 0) {
      // A column stands at the start of each bay and at the end of the last one.
      float fColumnHalfWidth = Parameters_Columns.Instance.ColumnHalfWidth;
      List<float> oColumnsX = new List<float>();
      foreach (BuildingSurfaceBay rBay in rBayList) {
        oColumnsX.Add(rBay.transform.localPosition.x);
      }
      BuildingSurfaceBay rLastBay = rBayList[rBayList.Count - 1];
      oColumnsX.Add(rLastBay.transform.localPosition.x + rLastBay.bayLength);

      foreach (float fColumnX in oColumnsX) {
        AddZone(EWallFrameDisplayedItemType.ColumnZone, a_rFilter.columnZone, new Rect(fColumnX - fColumnHalfWidth, 0f, fColumnHalfWidth * 2f, a_fSurfaceHeight), columnZoneColor, null);
      }
    }
  }

  private void DisplayPanelLines(BuildingSurface a_rSurface, WallFrameDisplayFilter a_rFilter, float a_fSurfaceWidth, float a_fSurfaceHeight) {
    if (a_rFilter.panel != ELineDisplayMode.Hide && a_rSurface.Panels != null) {
      float fPanelWidth = a_rSurface.Panels.PanelWidth;
      int iPanelCount = a_rSurface.Panels.PanelCount;
      // A line between each two panels.
      for (int iPanel = 1; iPanel < iPanelCount && fPanelWidth > 0f; ++iPanel) {
        float fLineX = iPanel * fPanelWidth;
        if (fLineX < a_fSurfaceWidth) {
          AddLine(EWallFrameDisplayedItemType.PanelLine, true, a_rFilter.panel == ELineDisplayMode.Highlight, new Rect(fLineX, 0f, 0f, a_fSurfaceHeight), panelLineColor, a_rFilter, null);
        }
      }
    }

    if (a_rFilter.onePanelFromSide != ELineDisplayMode.Hide) {
      float fMin;
      float fMax;
      DraggingConstraint_KeepOnePanelFromSide.GetLimits(a_rSurface, 0f, out fMin, out fMax);
      bool bHighlighted = a_rFilter.onePanelFromSide == ELineDisplayMode.Highlight;
      AddLine(EWallFrameDisplayedItemType.OnePanelFromSideLine, true, bHighlighted, new Rect(fMin, 0f, 0f, a_fSurfaceHeight), onePanelFromSideLineColor, a_rFilter, null);
      AddLine(EWallFrameDisplayedItemType.OnePanelFromSideLine, true, bHighlighted, new Rect(fMax, 0f, 0f, a_fSurfaceHeight), onePanelFromSideLineColor, a_rFilter, null);
    }
  }

  private void DisplaySurfaceForbiddenZones(BuildingSurface a_rSurface, WallFrameDisplayFilter a_rFilter) {
    if (a_rFilter.surfaceForbiddenZone == EZoneDisplayMode.Hide || WallFrames.Instance == null) {
      return;
    }

    SurfaceForbiddenZones rForbiddenZones = WallFrames.Instance.GetSurfaceForbiddenZones(a_rSurface);
    if (rForbiddenZones != null) {
      foreach (SurfaceForbiddenZone rZone in rForbiddenZones.ForbiddenZonesList) {
        AddZone(EWallFrameDisplayedItemType.SurfaceForbiddenZone, a_rFilter.surfaceForbiddenZone, rZone.RectangleBounds, surfaceForbiddenZoneColor, rZone.Accessory);
      }
    }
  }

  /// <summary>
  /// The line under which accessories stay on a side wall with a gutter.
  /// </summary>
  private void DisplayUnderGutterLine(BuildingSurface a_rSurface, WallFrameDisplayFilter a_rFilter, float a_fSurfaceWidth, float a_fSurfaceHeight) {
    if (a_rFilter.underGutter != ELineDisplayMode.Hide && ForbiddenSpaceUnderGutter.IsSurfaceUnderGutter(a_rSurface)) {
      float fLineY = a_fSurfaceHeight - ForbiddenSpaceUnderGutter.ForbiddenHeightUnderGutter;
      AddLine(EWallFrameDisplayedItemType.UnderGutterLine, true, a_rFilter.underGutter == ELineDisplayMode.Highlight, new Rect(0f, fLineY, a_fSurfaceWidth, 0f), underGutterLineColor, a_rFilter, null);
    }
  }

  /// <summary>
  /// For each accessory on the surface: the width and height arrows along its bottom and left
  /// edges, the x position arrow from the surface's left side to its left edge and the y
  /// position arrow from the surface's bottom to its bottom edge, each as MustDisplayArrow says.
  /// </summary>
  private void DisplayArrows(BuildingSurface a_rSurface, WallFrameDisplayFilter a_rFilter) {
    if (a_rSurface.Accessories == null) {
      return;
    }

    foreach (Accessory rAccessory in a_rSurface.Accessories.GetAccessoryList()) {
      if (rAccessory == null) {
        continue;
      }

      Vector3 f3Center = a_rSurface.Origin.InverseTransformPoint(rAccessory.transform.position);
      float fWidth = rAccessory.size.Width;
      float fHeight = rAccessory.size.Height;
      float fLeft = f3Center.x - fWidth * 0.5f;
      float fBottom = f3Center.y - fHeight * 0.5f;

      if (a_rFilter.MustDisplayArrow(EArrowDimensionType.Width, rAccessory)) {
        AddArrow(EWallFrameDisplayedItemType.WidthArrow, new Rect(fLeft, fBottom, fWidth, 0f), rAccessory, fWidth);
      }
      if (a_rFilter.MustDisplayArrow(EArrowDimensionType.Height, rAccessory)) {
        AddArrow(EWallFrameDisplayedItemType.HeightArrow, new Rect(fLeft, fBottom, 0f, fHeight), rAccessory, fHeight);
      }
      if (a_rFilter.MustDisplayArrow(EArrowDimensionType.PositionX, rAccessory)) {
        AddArrow(EWallFrameDisplayedItemType.PositionXArrow, new Rect(0f, f3Center.y, fLeft, 0f), rAccessory, fLeft);
      }
      if (a_rFilter.MustDisplayArrow(EArrowDimensionType.PositionY, rAccessory)) {
        AddArrow(EWallFrameDisplayedItemType.PositionYArrow, new Rect(f3Center.x, 0f, 0f, fBottom), rAccessory, fBottom);
      }
    }
  }

  private static bool IsShown(EGirtDisplayMode a_eMode) {
    return a_eMode != EGirtDisplayMode.Hide;
  }

  private static bool IsShown(EStudDisplayMode a_eMode) {
    return a_eMode != EStudDisplayMode.Hide;
  }

  private void AddLine(EWallFrameDisplayedItemType a_eType, bool a_bShown, bool a_bHighlighted, Rect a_oBounds, Color a_oDefaultColor, WallFrameDisplayFilter a_rFilter, Accessory a_rAccessory) {
    if (a_bShown == false) {
      return;
    }

    Color oColor = a_bHighlighted ? highlightColor : a_rFilter.frameLineColorOverride.GetColor(a_oDefaultColor);
    m_oDisplayedItems.Add(new WallFrameDisplayedItem(a_eType, a_oBounds, oColor, a_bHighlighted, a_rAccessory, 0f));
  }

  private void AddZone(EWallFrameDisplayedItemType a_eType, EZoneDisplayMode a_eMode, Rect a_oBounds, Color a_oDefaultColor, Accessory a_rAccessory) {
    if (a_eMode == EZoneDisplayMode.Hide) {
      return;
    }

    bool bHighlighted = a_eMode == EZoneDisplayMode.Highlight;
    m_oDisplayedItems.Add(new WallFrameDisplayedItem(a_eType, a_oBounds, bHighlighted ? highlightColor : a_oDefaultColor, bHighlighted, a_rAccessory, 0f));
  }

  private void AddArrow(EWallFrameDisplayedItemType a_eType, Rect a_oBounds, Accessory a_rAccessory, float a_fValue) {
    m_oDisplayedItems.Add(new WallFrameDisplayedItem(a_eType, a_oBounds, arrowColor, false, a_rAccessory, a_fValue));
  }
}
