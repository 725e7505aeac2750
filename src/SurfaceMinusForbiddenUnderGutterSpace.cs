using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What ForbiddenSpaceUnderGutter needs to give a lowered bay outline back: the outline's own
/// vertex list and a copy of its vertices as they were before.
/// </summary>
public class SurfaceMinusForbiddenUnderGutterSpace {
  private List<Vector2> m_rVertices;
  private List<Vector2> m_oOriginalVertices;

  public SurfaceMinusForbiddenUnderGutterSpace(List<Vector2> a_rVertices) {
    m_rVertices = a_rVertices;
    m_oOriginalVertices = new List<Vector2>(a_rVertices);
  }

  /// <summary>
  /// Writes the original vertices back into the outline's own list, so holders of it see them
  /// again.
  /// </summary>
  public void Restore() {
    m_rVertices.Clear();
    m_rVertices.AddRange(m_oOriginalVertices);
  }
}
