/// <summary>
/// The band an accessory reserves in an inter-girts area: its Anchor spans the band along x, in
/// bay coordinates, from the area's bottom to its top.
/// </summary>
public class Stud {
  private Accessory m_rAccessory;
  private SnapAnchor m_oAnchor;
  private EStudType m_eStudType;

  public Stud(Accessory a_rAccessory, SnapAnchor a_oAnchor, EStudType a_eStudType) {
    m_rAccessory = a_rAccessory;
    m_oAnchor = a_oAnchor;
    m_eStudType = a_eStudType;
  }

  public Accessory Accessory { get { return m_rAccessory; } }
  public SnapAnchor Anchor { get { return m_oAnchor; } }
  public EStudType StudType { get { return m_eStudType; } }
}
