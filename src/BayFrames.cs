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

  public BuildingSurface Surface { get { return m_rSurface; } }
  public BuildingSurfaceBay Bay { get { return m_rBay; } }
  public Girts Girts { get { return m_oGirts; } }
  public InterGirtsAreas InterGirtsAreas { get { return m_oInterGirtsAreas; } }

  /// <summary>
  /// Rebuilds the girts and the areas, dropping the studs of the earlier areas. A girt stands at
  /// each height, taken in increasing order, whose girt spans (height - girt thickness) to height,
  /// stays above a_fStart, under a_fEnd, under the bay's outline at both ends of the bay (so it
  /// runs the whole bay), and clear of the girt below. The first area runs from a_fStart, the last
  /// one up to the bay's highest outline point, never above a_fEnd. Example: a bay 3 m high with
  /// heights 1.2, 2.4 and 3.6 and a thickness of 0.1 gets girts 1.1 to 1.2 and 2.3 to 2.4, and the
  /// areas 0 to 1.1, 1.2 to 2.3 and 2.4 to 3.
  /// </summary>
  public void Initialize(List<float> a_oGirtsHeights, float a_fStart, float a_fEnd) {
    m_oGirts.Clear();
    m_oInterGirtsAreas.Clear();

    float fGirtThickness = Parameters_Girts.Instance.GirtThickness;

    List<Vector2> oVertices = m_rBay.Polygon.polygon2D.Vertices;

    float fLowestTop = a_fEnd;
    float fHighestTop = a_fEnd;
    if (oVertices.Count > 0) {
      fLowestTop = Mathf.Min(ComputeOutlineTop(oVertices, 0f), ComputeOutlineTop(oVertices, m_rBay.bayLength));
      fHighestTop = Mathf.Min(ComputeHighestPoint(oVertices), a_fEnd);
    }
    float fGirtMaxHeight = Mathf.Min(fLowestTop, a_fEnd);

    List<float> oHeights = new List<float>();
    if (a_oGirtsHeights != null) {
      oHeights.AddRange(a_oGirtsHeights);
    }
    oHeights.Sort();

    float fFloor = a_fStart;
    foreach (float fHeight in oHeights) {
      float fGirtBottom = fHeight - fGirtThickness;
      if (fGirtBottom > fFloor + mc_fFitTolerance && fHeight < fGirtMaxHeight - mc_fFitTolerance) {
        m_oGirts.AddGirt(new Girt(new SnapAnchor(fGirtBottom, fHeight)));
        fFloor = fHeight;
      }
    }

    float fAreaBottom = a_fStart;
    Girt rBottomGirt = null;
    foreach (Girt rGirt in m_oGirts.GirtList) {
      m_oInterGirtsAreas.AddInterGirtsArea(new InterGirtsArea(m_rSurface, m_rBay, fAreaBottom, rGirt.Anchor.Min, rBottomGirt, rGirt));
      fAreaBottom = rGirt.Anchor.Max;
      rBottomGirt = rGirt;
    }
    m_oInterGirtsAreas.AddInterGirtsArea(new InterGirtsArea(m_rSurface, m_rBay, fAreaBottom, Mathf.Max(fAreaBottom, fHighestTop), rBottomGirt, null));
  }

  /// <summary>
  /// The highest point where the outline crosses the vertical line at the abscissa; a vertical
  /// edge on that line counts by its higher end. An abscissa outside the outline is brought onto
  /// its nearest side.
  /// </summary>
  private static float ComputeOutlineTop(List<Vector2> a_oVertices, float a_fAbscisse) {
    float fMinX = a_oVertices[0].x;
    float fMaxX = a_oVertices[0].x;
    foreach (Vector2 f2Vertex in a_oVertices) {
      fMinX = Mathf.Min(fMinX, f2Vertex.x);
      fMaxX = Mathf.Max(fMaxX, f2Vertex.x);
    }
    float fAbscisse = Mathf.Clamp(a_fAbscisse, fMinX, fMaxX);

    float fTop = float.NegativeInfinity;
    int iCount = a_oVertices.Count;
    for (int iVertex = 0; iVertex < iCount; ++iVertex) {
      Vector2 f2A = a_oVertices[iVertex];
      Vector2 f2B = a_oVertices[(iVertex + 1) % iCount];

      if (fAbscisse < Mathf.Min(f2A.x, f2B.x) - mc_fFitTolerance || fAbscisse > Mathf.Max(f2A.x, f2B.x) + mc_fFitTolerance) {
        continue;
      }

      float fY;
      if (Mathf.Abs(f2B.x - f2A.x) <= mc_fFitTolerance) {
        fY = Mathf.Max(f2A.y, f2B.y);
      } else {
        float fRatio = Mathf.Clamp((fAbscisse - f2A.x) / (f2B.x - f2A.x), 0f, 1f);
        fY = f2A.y + (f2B.y - f2A.y) * fRatio;
      }
      fTop = Mathf.Max(fTop, fY);
    }

    return fTop;
  }

  private static float ComputeHighestPoint(List<Vector2> a_oVertices) {
    float fHighest = float.NegativeInfinity;
    foreach (Vector2 f2Vertex in a_oVertices) {
      fHighest = Mathf.Max(fHighest, f2Vertex.y);
    }
    return fHighest;
  }
}
