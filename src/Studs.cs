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

  public void RemoveStud(Accessory a_rAccessory) {
    Stud rStud = GetStud(a_rAccessory);
    if (rStud != null) {
      m_oStuds.Remove(rStud);
      m_oAnchors.Remove(rStud.Anchor);
    }
  }

  /// <summary>
  /// Null when the accessory has no stud here.
  /// </summary>
  public Stud GetStud(Accessory a_rAccessory) {
    return m_oStuds.Find(rStud => ReferenceEquals(rStud.Accessory, a_rAccessory));
  }
}
