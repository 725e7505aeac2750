using System.Collections.Generic;

/// <summary>
/// The inter-girts areas of one bay from the bottom up; there is always one more area than girts
/// once the bay is initialized.
/// </summary>
public class InterGirtsAreas {
  private List<InterGirtsArea> m_oInterGirtsAreas = new List<InterGirtsArea>();

  public List<InterGirtsArea> InterGirtsAreaList { get { return m_oInterGirtsAreas; } }

  public void AddInterGirtsArea(InterGirtsArea a_rInterGirtsArea) {
    m_oInterGirtsAreas.Add(a_rInterGirtsArea);
  }

  public void Clear() {
    m_oInterGirtsAreas.Clear();
  }
}
