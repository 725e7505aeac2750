using System.Collections.Generic;

/// <summary>
/// The studs of one inter-girts area, at most one per accessory, in the order they were added.
/// Anchors holds each stud's own Anchor in the same order, so callers can tell an accessory's
/// anchor by reference.
/// </summary>
public class Studs {
  private List<Stud> m_oStuds = new List<Stud>();
  private List<SnapAnchor> m_oAnchors = new List<SnapAnchor>();

  public List<Stud> StudsList { get { return m_oStuds; } }
  public List<SnapAnchor> Anchors { get { return m_oAnchors; } }

  /// <summary>
  /// Any earlier stud of the same accessory is removed first.
  /// </summary>
  public void AddStud(Stud a_rStud) {
    RemoveStud(a_rStud.Accessory);

    m_oStuds.Add(a_rStud);
    m_oAnchors.Add(a_rStud.Anchor);
  }

  /// <summary>
  /// False when the accessory has no stud here.
  /// </summary>
  public bool RemoveStud(Accessory a_rAccessory) {
    int iIndex = IndexOf(a_rAccessory);
    if (iIndex < 0) {
      return false;
    }

    m_oStuds.RemoveAt(iIndex);
    m_oAnchors.RemoveAt(iIndex);
    return true;
  }

  /// <summary>
  /// Null when the accessory has no stud here.
  /// </summary>
  public Stud GetStud(Accessory a_rAccessory) {
    int iIndex = IndexOf(a_rAccessory);
    if (iIndex < 0) {
      return null;
    }
    return m_oStuds[iIndex];
  }

  private int IndexOf(Accessory a_rAccessory) {
    for (int iIndex = 0; iIndex < m_oStuds.Count; ++iIndex) {
      if (ReferenceEquals(m_oStuds[iIndex].Accessory, a_rAccessory)) {
        return iIndex;
      }
    }
    return -1;
  }
}
