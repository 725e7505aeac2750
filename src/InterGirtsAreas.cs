using System.Collections.Generic;

/// <summary>
/// The inter-girts areas of one bay from the bottom up; there is one more area than girts once the
/// bay is initialized.
/// </summary>
public class InterGirtsAreas {
  private List<InterGirtsArea> m_oInterGirtsAreas = new List<InterGirtsArea>();

  public List<InterGirtsArea> InterGirtsAreaList { get { return m_oInterGirtsAreas; } }
}
