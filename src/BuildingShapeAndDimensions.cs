using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The building's dimensions, in metres and degrees, and what derives from them. Width runs across
/// the building (from the left side wall to the right one), Length along it (from the front end
/// wall to the back one), Height is the eave height of the left side.
/// The setters raise onChange, on which BuildingSurfaces rebuilds the surfaces. The panel fields
/// change no geometry and are read when needed, so they can be set directly.
/// </summary>
public class BuildingShapeAndDimensions : MonoBehaviour {
  private static BuildingShapeAndDimensions ms_oInstance;

  public float width = 12.0f;
  public float length = 24.0f;
  public float eaveHeight = 5.0f;
  /// <summary>
  /// In degrees, from the horizontal.
  /// </summary>
  public float roofSlope = 10.0f;
  public ERoofType roofType = ERoofType.DoublePitch;

  /// <summary>
  /// The side walls and the roof sides are split in this many equal bays along the length.
  /// </summary>
  public int sideWallBayCount = 4;
  /// <summary>
  /// Each end wall is split in this many equal bays across the width.
  /// </summary>
  public int endWallBayCount = 1;
  /// <summary>
  /// Indices of the braced side-wall bays, counted from 0 at the front of the building. A bay
  /// braced here is braced on both side walls.
  /// </summary>
  public List<int> bracedSideWallBays = new List<int>();

  public float endWallPanelWidth = 1.0f;
  public float sideWallPanelWidth = 1.0f;
  public float roofPanelWidth = 1.0f;

  public EPanelType wallPanelType = EPanelType.POLAR;
  /// <summary>
  /// In millimetres.
  /// </summary>
  public int wallPanelThickness = 60;
  public EPanelType roofPanelType = EPanelType.POLAR;
  /// <summary>
  /// In millimetres.
  /// </summary>
  public int roofPanelThickness = 80;

  public bool rainWaterSystem = true;

  /// <summary>
  /// Raised by every setter below, after the value has changed; not when it is set to its own value.
  /// </summary>
  public System.Action onChange;

  public static BuildingShapeAndDimensions Instance { get { return ms_oInstance; } }

  public float Width {
    get { return width; }
    set { if (width != value) { width = value; NotifyChange(); } }
  }

  public float Length {
    get { return length; }
    set { if (length != value) { length = value; NotifyChange(); } }
  }

  /// <summary>
  /// The eave height on the left side, which is the eave height of both sides under a double
  /// pitch.
  /// </summary>
  public float Height {
    get { return eaveHeight; }
    set { if (eaveHeight != value) { eaveHeight = value; NotifyChange(); } }
  }

  /// <summary>
  /// The eave height on the right side. A single pitch rises from the left eave to the right one,
  /// so the right eave is higher by Width × tan(RoofSlope): width 12 at 10° adds 2.116.
  /// </summary>
  public float RightHeight {
    get {
      if (roofType == ERoofType.SinglePitch) {
        return eaveHeight + width * Mathf.Tan(roofSlope * Mathf.Deg2Rad);
      }
      return eaveHeight;
    }
  }

  /// <summary>
  /// In degrees.
  /// </summary>
  public float RoofSlope {
    get { return roofSlope; }
    set { if (roofSlope != value) { roofSlope = value; NotifyChange(); } }
  }

  /// <summary>
  /// The slope as rise over run, tan(RoofSlope): 0.1 for a roof rising 10 cm per metre. The pricing
  /// document takes √(1 + p²) of it as the sloped length per unit of run and atan(p) as the slope
  /// angle in radians.
  /// </summary>
  public float RoofSlopePercent {
    get { return Mathf.Tan(roofSlope * Mathf.Deg2Rad); }
  }

  /// <summary>
  /// The length of one roof side up the slope, from its eave to its top: the horizontal run
  /// divided by cos(RoofSlope). The run is half the width under a double pitch, the whole width
  /// under a single pitch. Width 12 at 10° gives 6.093 and 12.185.
  /// </summary>
  public float RoofSurfaceHeight {
    get {
      float fRun = (roofType == ERoofType.DoublePitch) ? width * 0.5f : width;
      return fRun / Mathf.Cos(roofSlope * Mathf.Deg2Rad);
    }
  }

  /// <summary>
  /// The height of the roof's top above the left eave: at the ridge under a double pitch, at the
  /// right eave under a single pitch.
  /// </summary>
  public float RoofRise {
    get {
      float fRun = (roofType == ERoofType.DoublePitch) ? width * 0.5f : width;
      return fRun * Mathf.Tan(roofSlope * Mathf.Deg2Rad);
    }
  }

  public ERoofType RoofType {
    get { return roofType; }
    set { if (roofType != value) { roofType = value; NotifyChange(); } }
  }

  public bool RainWaterSystem { get { return rainWaterSystem; } }

  public int SideWallBayCount {
    get { return sideWallBayCount; }
    set { if (sideWallBayCount != value) { sideWallBayCount = value; NotifyChange(); } }
  }

  /// <summary>
  /// Side walls and roofs have the side-wall bay count, end walls the end-wall one.
  /// </summary>
  public int GetNumberOfBays(ESurface a_eSurface) {
    switch (a_eSurface) {
      case ESurface.Front:
      case ESurface.Back:
        return endWallBayCount;
      default:
        return sideWallBayCount;
    }
  }

  public bool IsSideWallBayBraced(int a_iBayIndex) {
    return bracedSideWallBays.Contains(a_iBayIndex);
  }

  /// <summary>
  /// Braces or unbraces side-wall bay a_iBayIndex (0 at the front) on both side walls.
  /// </summary>
  public void SetSideWallBayBraced(int a_iBayIndex, bool a_bBraced) {
    if (IsSideWallBayBraced(a_iBayIndex) == a_bBraced) {
      return;
    }
    bracedSideWallBays.Remove(a_iBayIndex);
    if (a_bBraced) {
      bracedSideWallBays.Add(a_iBayIndex);
    }
    NotifyChange();
  }

  public float GetPanelWidth(ESurfaceType a_eSurfaceType) {
    switch (a_eSurfaceType) {
      case ESurfaceType.EndWall:
        return endWallPanelWidth;
      case ESurfaceType.SideWall:
        return sideWallPanelWidth;
      default:
        return roofPanelWidth;
    }
  }

  public EPanelType GetPanelType(EPanelGenre a_ePanelGenre) {
    if (a_ePanelGenre == EPanelGenre.Roof) {
      return roofPanelType;
    }
    return wallPanelType;
  }

  /// <summary>
  /// In millimetres.
  /// </summary>
  public int GetPanelThickness(EPanelGenre a_ePanelGenre) {
    if (a_ePanelGenre == EPanelGenre.Roof) {
      return roofPanelThickness;
    }
    return wallPanelThickness;
  }

  private void NotifyChange() {
    if (onChange != null) {
      onChange();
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
}
