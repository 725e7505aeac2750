using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One bay of a surface, between two frame axes. Its transform lies in the surface frame at the
/// bay's start (local x = the length of the bays before it), so bay coordinates run from x = 0 to
/// bayLength and from y = 0 at the bottom of the surface.
/// </summary>
public class BuildingSurfaceBay : MonoBehaviour {
  // Clipped vertices closer than this are merged.
  private const float mc_fVertexEpsilon = 1e-4f;

  public float bayLength = 0.0f;

  [SerializeField]
  private bool m_bBraced = false;

  private gkPolygon2DWithTransform m_oPolygon = new gkPolygon2DWithTransform();

  /// <summary>
  /// A braced bay holds wind bracing.
  /// </summary>
  public bool Braced { get { return m_bBraced; } }

  /// <summary>
  /// The part of the surface's outline over this bay, in bay coordinates (this transform's XY
  /// plane), from its bottom-left corner.
  /// </summary>
  public gkPolygon2DWithTransform Polygon { get { return m_oPolygon; } }

  /// <summary>
  /// Places the bay at a_fStart along the surface and cuts its outline out of a_oSurfaceOutline,
  /// given in the surface frame.
  /// </summary>
  public void UpdateBay(float a_fStart, float a_fLength, List<Vector2> a_oSurfaceOutline, bool a_bBraced) {
    bayLength = a_fLength;
    m_bBraced = a_bBraced;

    transform.localPosition = new Vector3(a_fStart, 0.0f, 0.0f);

    m_oPolygon.polygonXYPlaneTransform = transform;
    List<Vector2> oClippedOutline = ClipToStrip(a_oSurfaceOutline, a_fStart, a_fStart + a_fLength);

    // Refilled, not replaced, so holders of the list see the new outline.
    List<Vector2> rVertices = m_oPolygon.polygon2D.Vertices;
    rVertices.Clear();
    foreach (Vector2 f2Vertex in oClippedOutline) {
      rVertices.Add(new Vector2(f2Vertex.x - a_fStart, f2Vertex.y));
    }
  }

  private void Awake() {
    m_oPolygon.polygonXYPlaneTransform = transform;
  }

  /// <summary>
  /// The part of a convex outline between x = a_fMin and x = a_fMax, in the same winding, starting
  /// at its bottom-left vertex.
  /// </summary>
  private static List<Vector2> ClipToStrip(List<Vector2> a_oOutline, float a_fMin, float a_fMax) {
    List<Vector2> oClipped = ClipByAbscissa(a_oOutline, a_fMin, true);
    oClipped = ClipByAbscissa(oClipped, a_fMax, false);

    // Merges the doubles left where a cut passes through a vertex.
    List<Vector2> oMerged = new List<Vector2>();
    foreach (Vector2 f2Vertex in oClipped) {
      if (oMerged.Count == 0 || (oMerged[oMerged.Count - 1] - f2Vertex).magnitude > mc_fVertexEpsilon) {
        oMerged.Add(f2Vertex);
      }
    }
    while (oMerged.Count > 1 && (oMerged[oMerged.Count - 1] - oMerged[0]).magnitude <= mc_fVertexEpsilon) {
      oMerged.RemoveAt(oMerged.Count - 1);
    }

    int iFirstIndex = 0;
    for (int iIndex = 1; iIndex < oMerged.Count; ++iIndex) {
      Vector2 f2Vertex = oMerged[iIndex];
      Vector2 f2First = oMerged[iFirstIndex];
      if (f2Vertex.x < f2First.x - mc_fVertexEpsilon ||
          (Mathf.Abs(f2Vertex.x - f2First.x) <= mc_fVertexEpsilon && f2Vertex.y < f2First.y)) {
        iFirstIndex = iIndex;
      }
    }

    List<Vector2> oOrdered = new List<Vector2>();
    for (int iIndex = 0; iIndex < oMerged.Count; ++iIndex) {
      oOrdered.Add(oMerged[(iFirstIndex + iIndex) % oMerged.Count]);
    }
    return oOrdered;
  }

  /// <summary>
  /// Keeps the side x ≥ a_fAbscissa (a_bKeepAbove) or x ≤ a_fAbscissa of the outline, adding the
  /// points where its edges cross the cut.
  /// </summary>
  private static List<Vector2> ClipByAbscissa(List<Vector2> a_oOutline, float a_fAbscissa, bool a_bKeepAbove) {
    List<Vector2> oClipped = new List<Vector2>();
    int iCount = a_oOutline.Count;
    for (int iIndex = 0; iIndex < iCount; ++iIndex) {
      Vector2 f2Current = a_oOutline[iIndex];
      Vector2 f2Next = a_oOutline[(iIndex + 1) % iCount];
      bool bCurrentInside = IsInside(f2Current.x, a_fAbscissa, a_bKeepAbove);
      bool bNextInside = IsInside(f2Next.x, a_fAbscissa, a_bKeepAbove);

      if (bCurrentInside) {
        oClipped.Add(f2Current);
      }
      if (bCurrentInside != bNextInside) {
        float fRatio = (a_fAbscissa - f2Current.x) / (f2Next.x - f2Current.x);
        oClipped.Add(new Vector2(a_fAbscissa, f2Current.y + (f2Next.y - f2Current.y) * fRatio));
      }
    }
    return oClipped;
  }

  private static bool IsInside(float a_fX, float a_fAbscissa, bool a_bKeepAbove) {
    if (a_bKeepAbove) {
      return a_fX >= a_fAbscissa - mc_fVertexEpsilon;
    }
    return a_fX <= a_fAbscissa + mc_fVertexEpsilon;
  }
}
