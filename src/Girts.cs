using System.Collections.Generic;

/// <summary>
/// The girts of one bay from the lowest up. Anchors holds each girt's own Anchor, in the same
/// order, so an index in Anchors is an index in GirtList.
/// </summary>
public class Girts {
  private List<Girt> m_oGirts = new List<Girt>();
  private List<SnapAnchor> m_oAnchors = new List<SnapAnchor>();

  public List<Girt> GirtList { get { return m_oGirts; } }
  public List<SnapAnchor> Anchors { get { return m_oAnchors; } }

  public void AddGirt(Girt a_rGirt) {
    m_oGirts.Add(a_rGirt);
    m_oAnchors.Add(a_rGirt.Anchor);
  }
}
