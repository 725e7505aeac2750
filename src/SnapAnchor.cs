/// <summary>
/// A segment on one axis that things snap onto, by either edge, and may not overlap. Anchors are
/// compared by reference, so a copy is never equal to its original.
/// </summary>
public class SnapAnchor {
  private float m_fMin;
  private float m_fMax;

  /// <summary>
  /// The edges are stored as given; a_fMin is expected not to exceed a_fMax.
  /// </summary>
  public SnapAnchor(float a_fMin, float a_fMax) {
    m_fMin = a_fMin;
    m_fMax = a_fMax;
  }

  /// <summary>
  /// A new anchor with the same edges, so it can be moved without moving the original.
  /// </summary>
  public SnapAnchor(SnapAnchor a_rSnapAnchor) {
    m_fMin = a_rSnapAnchor.m_fMin;
    m_fMax = a_rSnapAnchor.m_fMax;
  }

  public float Min { get { return m_fMin; } }
  public float Max { get { return m_fMax; } }

  /// <summary>
  /// Moves both edges: 0.5 to 0.6 offset by 3 gives 3.5 to 3.6.
  /// </summary>
  public void Offset(float a_fOffset) {
    m_fMin += a_fOffset;
    m_fMax += a_fOffset;
  }
}
