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

  private List<WallFrameDisplayedItem> m_oDisplayedItems = new List<WallFrameDisplayedItem>();

  /// <summary>
  /// Null until Awake has run on the first instance.
  /// </summary>
  public static WallFramesRenderer Instance { get { return ms_oInstance; } }

  /// <summary>
  /// What the last Display call shows, in this order: bay by bay, each girt then its zone, each
  /// stud's two side lines then its accessory zone, and the column at the bay's start; the column
  /// at the surface's end; the panel lines; the one-panel-from-side lines; the surface forbidden
  /// zones; the under-gutter line; the arrows of each accessory on the surface.
  /// </summary>
  public List<WallFrameDisplayedItem> DisplayedItems { get { return m_oDisplayedItems; } }

  /// <summary>
  /// Replaces what is shown with the frames of a_rSurface. Lines (girts, studs, panel lines,
  /// one-panel-from-side lines, under-gutter line) take the filter's frame line colour override;
  /// anything in Highlight mode takes highlightColor; Hide shows nothing.
  /// </summary>
  public void Display(BuildingSurface a_rSurface, WallFrameDisplayFilter a_rFilter) {
    m_oDisplayedItems.Clear();

    float fWidth = a_rSurface.Polygon.ComputeLocalWidth();
    float fHeight = a_rSurface.Polygon.ComputeLocalHeight();
    FrameColorOverride rOverride = a_rFilter.frameLineColorOverride;
    bool bGirtHidden = a_rFilter.girt == EGirtDisplayMode.Hide;
    bool bGirtHighlighted = a_rFilter.girt == EGirtDisplayMode.Highlight;
    bool bStudHidden = a_rFilter.stud == EStudDisplayMode.Hide;
    bool bStudHighlighted = a_rFilter.stud == EStudDisplayMode.Highlight;
    float fColumnHalfWidth = Parameters_Columns.Instance.ColumnHalfWidth;

    foreach (BuildingSurfaceBay rBay in a_rSurface.Bays.BayList) {
      float fBayX = rBay.transform.localPosition.x;
      foreach (Girt rGirt in WallFrames.Instance.GetGirts(a_rSurface, rBay).GirtList) {
        Rect oBounds = new Rect(fBayX, rGirt.Anchor.Min, rBay.bayLength, rGirt.Anchor.Max - rGirt.Anchor.Min);
        Add(EWallFrameDisplayedItemType.Girt, bGirtHidden, bGirtHighlighted, oBounds, rOverride.GetColor(girtColor));
        AddZone(EWallFrameDisplayedItemType.GirtZone, a_rFilter.girtZone, oBounds, girtZoneColor);
      }
      foreach (InterGirtsArea rArea in WallFrames.Instance.GetInterGirtsAreas(a_rSurface, rBay).InterGirtsAreaList) {
        float fAreaHeight = rArea.Top - rArea.Bottom;
        foreach (Stud rStud in rArea.Studs.StudsList) {
          float fStudMin = fBayX + rStud.Anchor.Min;
          float fStudMax = fBayX + rStud.Anchor.Max;
          Add(EWallFrameDisplayedItemType.Stud, bStudHidden, bStudHighlighted, new Rect(fStudMin, rArea.Bottom, 0f, fAreaHeight), rOverride.GetColor(studColor));
          Add(EWallFrameDisplayedItemType.Stud, bStudHidden, bStudHighlighted, new Rect(fStudMax, rArea.Bottom, 0f, fAreaHeight), rOverride.GetColor(studColor));
          AddZone(EWallFrameDisplayedItemType.AccessoryZone, a_rFilter.accessoryZone, new Rect(fStudMin, rArea.Bottom, fStudMax - fStudMin, fAreaHeight), accessoryZoneColor);
        }
      }
      AddZone(EWallFrameDisplayedItemType.ColumnZone, a_rFilter.columnZone, new Rect(fBayX - fColumnHalfWidth, 0f, fColumnHalfWidth * 2f, fHeight), columnZoneColor);
    }
    AddZone(EWallFrameDisplayedItemType.ColumnZone, a_rFilter.columnZone, new Rect(fWidth - fColumnHalfWidth, 0f, fColumnHalfWidth * 2f, fHeight), columnZoneColor);

    // A line between each two panels.
    float fPanelWidth = a_rSurface.Panels.PanelWidth;
    for (int iPanel = 1; iPanel < a_rSurface.Panels.PanelCount; ++iPanel) {
      AddLine(EWallFrameDisplayedItemType.PanelLine, a_rFilter.panel, new Rect(iPanel * fPanelWidth, 0f, 0f, fHeight), panelLineColor, rOverride);
    }

    float fMin;
    float fMax;
    DraggingConstraint_KeepOnePanelFromSide.GetLimits(a_rSurface, 0f, out fMin, out fMax);
    AddLine(EWallFrameDisplayedItemType.OnePanelFromSideLine, a_rFilter.onePanelFromSide, new Rect(fMin, 0f, 0f, fHeight), onePanelFromSideLineColor, rOverride);
    AddLine(EWallFrameDisplayedItemType.OnePanelFromSideLine, a_rFilter.onePanelFromSide, new Rect(fMax, 0f, 0f, fHeight), onePanelFromSideLineColor, rOverride);

    foreach (SurfaceForbiddenZone rZone in WallFrames.Instance.GetSurfaceForbiddenZones(a_rSurface).ForbiddenZonesList) {
      AddZone(EWallFrameDisplayedItemType.SurfaceForbiddenZone, a_rFilter.surfaceForbiddenZone, rZone.RectangleBounds, surfaceForbiddenZoneColor);
    }

    // The line under which accessories stay on a side wall with a gutter.
    if (ForbiddenSpaceUnderGutter.IsSurfaceUnderGutter(a_rSurface)) {
      AddLine(EWallFrameDisplayedItemType.UnderGutterLine, a_rFilter.underGutter, new Rect(0f, fHeight - ForbiddenSpaceUnderGutter.ForbiddenHeightUnderGutter, fWidth, 0f), underGutterLineColor, rOverride);
    }

    foreach (Accessory rAccessory in a_rSurface.Accessories.GetAccessoryList()) {
      DisplayArrows(rAccessory, a_rSurface, a_rFilter);
    }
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

  /// <summary>
  /// The width and height arrows along the accessory's bottom and left edges, the x position arrow
  /// from the surface's left side to its left edge and the y position arrow from the surface's
  /// bottom to its bottom edge, each as MustDisplayArrow says. An arrow's length is what it shows.
  /// </summary>
  private void DisplayArrows(Accessory a_rAccessory, BuildingSurface a_rSurface, WallFrameDisplayFilter a_rFilter) {
    Vector3 f3Center = a_rSurface.Origin.InverseTransformPoint(a_rAccessory.transform.position);
    float fWidth = a_rAccessory.size.Width;
    float fHeight = a_rAccessory.size.Height;
    float fLeft = f3Center.x - fWidth * 0.5f;
    float fBottom = f3Center.y - fHeight * 0.5f;

    Add(EWallFrameDisplayedItemType.WidthArrow, !a_rFilter.MustDisplayArrow(EArrowDimensionType.Width, a_rAccessory), false, new Rect(fLeft, fBottom, fWidth, 0f), arrowColor);
    Add(EWallFrameDisplayedItemType.HeightArrow, !a_rFilter.MustDisplayArrow(EArrowDimensionType.Height, a_rAccessory), false, new Rect(fLeft, fBottom, 0f, fHeight), arrowColor);
    Add(EWallFrameDisplayedItemType.PositionXArrow, !a_rFilter.MustDisplayArrow(EArrowDimensionType.PositionX, a_rAccessory), false, new Rect(0f, f3Center.y, fLeft, 0f), arrowColor);
    Add(EWallFrameDisplayedItemType.PositionYArrow, !a_rFilter.MustDisplayArrow(EArrowDimensionType.PositionY, a_rAccessory), false, new Rect(f3Center.x, 0f, 0f, fBottom), arrowColor);
  }

  private void AddLine(EWallFrameDisplayedItemType a_eType, ELineDisplayMode a_eMode, Rect a_oBounds, Color a_oColor, FrameColorOverride a_rOverride) {
    Add(a_eType, a_eMode == ELineDisplayMode.Hide, a_eMode == ELineDisplayMode.Highlight, a_oBounds, a_rOverride.GetColor(a_oColor));
  }

  private void AddZone(EWallFrameDisplayedItemType a_eType, EZoneDisplayMode a_eMode, Rect a_oBounds, Color a_oColor) {
    Add(a_eType, a_eMode == EZoneDisplayMode.Hide, a_eMode == EZoneDisplayMode.Highlight, a_oBounds, a_oColor);
  }

  private void Add(EWallFrameDisplayedItemType a_eType, bool a_bHidden, bool a_bHighlighted, Rect a_oBounds, Color a_oColor) {
    if (!a_bHidden) {
      m_oDisplayedItems.Add(new WallFrameDisplayedItem(a_eType, a_oBounds, a_bHighlighted ? highlightColor : a_oColor));
    }
  }
}
