using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What ForbiddenSpaceUnderGutter needs to give a lowered bay outline back: the polygon and its
/// vertices as they were before.
/// </summary>
public class SurfaceMinusForbiddenUnderGutterSpace {
  private gkPolygon2D m_rPolygon2D;
  private List<Vector2> m_oOriginalVertices;

  public SurfaceMinusForbiddenUnderGutterSpace(gkPolygon2D a_rPolygon2D, List<Vector2> a_oOriginalVertices) {
    m_rPolygon2D = a_rPolygon2D;
    m_oOriginalVertices = a_oOriginalVertices;
  }

  /// <summary>
  /// Writes the original vertices back into the polygon's own list, so holders of that list see
  /// them again.
  /// </summary>
  public void Restore() {
    List<Vector2> rVertices = m_rPolygon2D.Vertices;
    rVertices.Clear();
    rVertices.AddRange(m_oOriginalVertices);
  }
}
