using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The frame of one bay of a surface: its girts and the inter-girts areas between them, all in bay
/// coordinates (x from the bay's start, y up). Both stay empty until Initialize.
/// </summary>
public class BayFrames {
  /// <summary>
  /// How far a girt must stay from what it fits between.
  /// </summary>
  private const float mc_fFitTolerance = 0.001f;

  private BuildingSurface m_rSurface;
  private BuildingSurfaceBay m_rBay;

  private Girts m_oGirts = new Girts();
  private InterGirtsAreas m_oInterGirtsAreas = new InterGirtsAreas();

  public BayFrames(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay) {
    m_rSurface = a_rSurface;
    m_rBay = a_rBay;
  }

  public Girts Girts { get { return m_oGirts; } }
  public InterGirtsAreas InterGirtsAreas { get { return m_oInterGirtsAreas; } }

  /// <summary>
  /// Rebuilds the girts and the areas. A girt stands at each height, taken in the list's
  /// (increasing) order, whose girt spans (height - girt thickness) to height, above the girt
  /// below (or a_fStart), and under a_fEnd and the bay's outline at both ends of the bay, so it
  /// runs the whole bay. The first area runs from a_fStart, the last one up to the bay's highest
  /// outline point, never above a_fEnd. Example: a bay 3 m high with heights 1.2, 2.4 and 3.6 and
  /// a thickness of 0.1 gets girts 1.1 to 1.2 and 2.3 to 2.4, and the areas 0 to 1.1, 1.2 to 2.3
  /// and 2.4 to 3.
  /// </summary>
  public void Initialize(List<float> a_oGirtsHeights, float a_fStart, float a_fEnd) {
    m_oGirts = new Girts();
    m_oInterGirtsAreas = new InterGirtsAreas();

    float fGirtThickness = Parameters_Girts.Instance.AttachedGirtThickness;
    float fGirtMaxHeight = Mathf.Min(a_fEnd, Mathf.Min(ComputeOutlineTop(0f), ComputeOutlineTop(m_rBay.bayLength)));

    float fAreaBottom = a_fStart;
    Girt rBottomGirt = null;
    foreach (float fHeight in a_oGirtsHeights) {
      if (fHeight - fGirtThickness > fAreaBottom + mc_fFitTolerance && fHeight < fGirtMaxHeight - mc_fFitTolerance) {
        Girt oGirt = new Girt(new SnapAnchor(fHeight - fGirtThickness, fHeight));
        m_oGirts.AddGirt(oGirt);
        m_oInterGirtsAreas.InterGirtsAreaList.Add(new InterGirtsArea(m_rSurface, m_rBay, fAreaBottom, oGirt.Anchor.Min, rBottomGirt, oGirt));
        fAreaBottom = fHeight;
        rBottomGirt = oGirt;
      }
    }
    float fTop = Mathf.Min(a_fEnd, m_rBay.Polygon.ComputeLocalHeight());
    m_oInterGirtsAreas.InterGirtsAreaList.Add(new InterGirtsArea(m_rSurface, m_rBay, fAreaBottom, fTop, rBottomGirt, null));
  }

  /// <summary>
  /// The outline's height over the abscissa: an upward ray from the bottom meets its top.
  /// </summary>
  private float ComputeOutlineTop(float a_fAbscisse) {
    Vector2 f2Top;
    m_rBay.Polygon.polygon2D.RaycastPerimeter(new Ray(new Vector3(a_fAbscisse, 0f, 0f), Vector3.up), out f2Top);
    return f2Top.y;
  }
}
