using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One surface of the building, a child of BuildingSurfaces. Seen from outside the building, its
/// frames have x to the right, y up (up the slope on a roof) and z into the building.
/// This object's own transform is the polygon plane (Polygon.polygonXYPlaneTransform), placed at the
/// centre of the outline's bounds, so the outline spans ± half its size around it. Origin, its child
/// with no rotation, sits at the outline's bottom-left corner: in Origin's frame the surface runs
/// from x = 0 along it and from y = 0 up, and Origin.localPosition is that corner in polygon space.
/// Bays, Panels, Accessories and the ridge pole are children of Origin.
/// </summary>
public class BuildingSurface : MonoBehaviour {
  public ESurface surface = ESurface.Front;
  public ESurfaceType surfaceType = ESurfaceType.EndWall;

  private gkPolygon2DWithTransform m_oPolygon = new gkPolygon2DWithTransform();
  private Transform m_rOrigin;
  private BuildingSurfaceBays m_rBays;
  private BuildingSurfacePanels m_rPanels;
  private SurfaceAccessories m_rAccessories;
  private RidgePole m_rRidgePole;
  private bool m_bHasRidgePole = false;

  public EPanelGenre PanelGenre {
    get { return (surfaceType == ESurfaceType.Roof) ? EPanelGenre.Roof : EPanelGenre.Wall; }
  }

  /// <summary>
  /// The outline in this object's local XY plane. Walls start at the bottom-left corner and go up
  /// first: side walls and single-pitch end walls have 4 vertices, double-pitch end walls 5 with the
  /// peak third. Roofs go bottom-left, top-left, top-right, bottom-right, the top lying at
  /// RoofSurfaceHeight above the eave.
  /// </summary>
  public gkPolygon2DWithTransform Polygon { get { return m_oPolygon; } }

  public Transform Origin { get { return m_rOrigin; } }

  public BuildingSurfaceBays Bays { get { return m_rBays; } }

  public BuildingSurfacePanels Panels { get { return m_rPanels; } }

  public SurfaceAccessories Accessories { get { return m_rAccessories; } }

  /// <summary>
  /// Only the roof sides of a double pitch have one; null elsewhere.
  /// </summary>
  public RidgePole RidgePole { get { return m_bHasRidgePole ? m_rRidgePole : null; } }

  /// <summary>
  /// Creates the children. Called once by BuildingSurfaces, after surface and surfaceType are set.
  /// </summary>
  public void Initialize() {
    m_oPolygon.polygonXYPlaneTransform = transform;

    m_rOrigin = CreateChild("Origin", transform).transform;

    m_rBays = CreateChild("Bays", m_rOrigin).AddComponent<BuildingSurfaceBays>();

    m_rPanels = CreateChild("Panels", m_rOrigin).AddComponent<BuildingSurfacePanels>();
    m_rPanels.Initialize(this);

    m_rAccessories = CreateChild("Accessories", m_rOrigin).AddComponent<SurfaceAccessories>();
    m_rAccessories.Initialize(this);
  }

  /// <summary>
  /// Places the surface and rebuilds its outline, bays and ridge pole from
  /// BuildingShapeAndDimensions, keeping the same child objects.
  /// </summary>
  public void UpdateShape() {
    BuildingShapeAndDimensions rDimensions = BuildingShapeAndDimensions.Instance;

    Vector3 f3CornerPosition;
    Quaternion oRotation;
    ComputeCornerPlacement(rDimensions, out f3CornerPosition, out oRotation);

    List<Vector2> oOutline = ComputeOutline(rDimensions);

    // The polygon plane goes to the centre of the outline's bounds, Origin to the corner.
    Vector2 f2Min = oOutline[0];
    Vector2 f2Max = oOutline[0];
    foreach (Vector2 f2Vertex in oOutline) {
      f2Min = Vector2.Min(f2Min, f2Vertex);
      f2Max = Vector2.Max(f2Max, f2Vertex);
    }
    Vector2 f2Center = (f2Min + f2Max) * 0.5f;

    transform.localRotation = oRotation;
    transform.localPosition = f3CornerPosition + oRotation * new Vector3(f2Center.x, f2Center.y, 0.0f);
    transform.localScale = Vector3.one;

    m_rOrigin.localPosition = new Vector3(-f2Center.x, -f2Center.y, 0.0f);
    m_rOrigin.localRotation = Quaternion.identity;

    // The vertex list is refilled, not replaced, so holders of it see the new outline.
    m_oPolygon.polygonXYPlaneTransform = transform;
    List<Vector2> rVertices = m_oPolygon.polygon2D.Vertices;
    rVertices.Clear();
    foreach (Vector2 f2Vertex in oOutline) {
      rVertices.Add(f2Vertex - f2Center);
    }

    int iBayCount = Mathf.Max(1, rDimensions.GetNumberOfBays(surface));
    m_rBays.UpdateBays(iBayCount, f2Max.x, oOutline, ComputeBracedBays(rDimensions, iBayCount));

    UpdateRidgePole(rDimensions);

    m_rAccessories.UpdateSurfaceAccessories();
  }

  /// <summary>
  /// The bottom-left corner (Origin) and the frame's rotation, in BuildingSurfaces' space: width
  /// along +x from the left side wall at x = 0, length along +z from the front end wall at z = 0,
  /// height along +y.
  /// </summary>
  private void ComputeCornerPlacement(BuildingShapeAndDimensions a_rDimensions, out Vector3 a_f3CornerPosition, out Quaternion a_oRotation) {
    float fWidth = a_rDimensions.Width;
    float fLength = a_rDimensions.Length;
    // A roof frame starts as the wall frame below it, tipped back about its x axis until its y
    // axis runs up the slope.
    float fRoofTilt = 90.0f - a_rDimensions.RoofSlope;

    switch (surface) {
      case ESurface.Front:
        a_f3CornerPosition = Vector3.zero;
        a_oRotation = Quaternion.identity;
        break;
      case ESurface.Back:
        a_f3CornerPosition = new Vector3(fWidth, 0.0f, fLength);
        a_oRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        break;
      case ESurface.Left:
        a_f3CornerPosition = new Vector3(0.0f, 0.0f, fLength);
        a_oRotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
        break;
      case ESurface.Right:
        a_f3CornerPosition = new Vector3(fWidth, 0.0f, 0.0f);
        a_oRotation = Quaternion.Euler(0.0f, -90.0f, 0.0f);
        break;
      case ESurface.RoofLeft:
        a_f3CornerPosition = new Vector3(0.0f, a_rDimensions.Height, fLength);
        a_oRotation = Quaternion.Euler(fRoofTilt, 90.0f, 0.0f);
        break;
      case ESurface.RoofRight:
      default:
        a_f3CornerPosition = new Vector3(fWidth, a_rDimensions.RightHeight, 0.0f);
        a_oRotation = Quaternion.Euler(fRoofTilt, -90.0f, 0.0f);
        break;
    }
  }

  /// <summary>
  /// The outline in Origin's frame, from the bottom-left corner upward.
  /// </summary>
  private List<Vector2> ComputeOutline(BuildingShapeAndDimensions a_rDimensions) {
    float fWidth = a_rDimensions.Width;
    float fLength = a_rDimensions.Length;
    float fLeftHeight = a_rDimensions.Height;
    float fRightHeight = a_rDimensions.RightHeight;
    bool bDoublePitch = a_rDimensions.RoofType == ERoofType.DoublePitch;

    List<Vector2> oOutline = new List<Vector2>();

    switch (surface) {
      case ESurface.Front:
      case ESurface.Back:
        // Seen from behind the building, the back wall's x starts on the right side.
        float fStartHeight = (surface == ESurface.Front) ? fLeftHeight : fRightHeight;
        float fEndHeight = (surface == ESurface.Front) ? fRightHeight : fLeftHeight;
        oOutline.Add(new Vector2(0.0f, 0.0f));
        oOutline.Add(new Vector2(0.0f, fStartHeight));
        if (bDoublePitch) {
          oOutline.Add(new Vector2(fWidth * 0.5f, fLeftHeight + a_rDimensions.RoofRise));
        }
        oOutline.Add(new Vector2(fWidth, fEndHeight));
        oOutline.Add(new Vector2(fWidth, 0.0f));
        break;

      case ESurface.Left:
      case ESurface.Right:
        float fHeight = (surface == ESurface.Left) ? fLeftHeight : fRightHeight;
        oOutline.Add(new Vector2(0.0f, 0.0f));
        oOutline.Add(new Vector2(0.0f, fHeight));
        oOutline.Add(new Vector2(fLength, fHeight));
        oOutline.Add(new Vector2(fLength, 0.0f));
        break;

      case ESurface.RoofLeft:
      case ESurface.RoofRight:
      default:
        float fRoofSurfaceHeight = a_rDimensions.RoofSurfaceHeight;
        oOutline.Add(new Vector2(0.0f, 0.0f));
        oOutline.Add(new Vector2(0.0f, fRoofSurfaceHeight));
        oOutline.Add(new Vector2(fLength, fRoofSurfaceHeight));
        oOutline.Add(new Vector2(fLength, 0.0f));
        break;
    }

    return oOutline;
  }

  /// <summary>
  /// Side-wall bays are braced as BuildingShapeAndDimensions says, counted from the front. The
  /// right wall's x runs from the front, the left wall's from the back, so the left wall's indices
  /// are reversed. No other surface is braced.
  /// </summary>
  private List<bool> ComputeBracedBays(BuildingShapeAndDimensions a_rDimensions, int a_iBayCount) {
    List<bool> oBracedBays = new List<bool>();
    for (int iBayIndex = 0; iBayIndex < a_iBayCount; ++iBayIndex) {
      bool bBraced = false;
      if (surface == ESurface.Right) {
        bBraced = a_rDimensions.IsSideWallBayBraced(iBayIndex);
      } else if (surface == ESurface.Left) {
        bBraced = a_rDimensions.IsSideWallBayBraced(a_iBayCount - 1 - iBayIndex);
      }
      oBracedBays.Add(bBraced);
    }
    return oBracedBays;
  }

  /// <summary>
  /// The ridge pole runs along the top edge of a double-pitch roof side.
  /// </summary>
  private void UpdateRidgePole(BuildingShapeAndDimensions a_rDimensions) {
    m_bHasRidgePole = (surfaceType == ESurfaceType.Roof) && (a_rDimensions.RoofType == ERoofType.DoublePitch);

    if (m_bHasRidgePole && m_rRidgePole == null) {
      m_rRidgePole = CreateChild("RidgePole", m_rOrigin).AddComponent<RidgePole>();
    }

    if (m_rRidgePole != null) {
      m_rRidgePole.gameObject.SetActive(m_bHasRidgePole);
      m_rRidgePole.UpdateRidgePole(a_rDimensions.Length, a_rDimensions.RoofSurfaceHeight, a_rDimensions.RoofSlope);
    }
  }

  private static GameObject CreateChild(string a_oName, Transform a_rParent) {
    GameObject oChild = new GameObject(a_oName);
    oChild.transform.parent = a_rParent;
    oChild.transform.localPosition = Vector3.zero;
    oChild.transform.localRotation = Quaternion.identity;
    oChild.transform.localScale = Vector3.one;
    return oChild;
  }
}
