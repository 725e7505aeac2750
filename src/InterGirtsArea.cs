/// <summary>
/// The space of one bay between two heights: from the bottom of the bay to the first girt, between
/// two girts, or from the last girt to the bay's outline. Bottom and Top are in bay coordinates;
/// BottomGirt and TopGirt are null where the area is not bounded by a girt. Accessories attached
/// here each hold a stud that others snap to and may not overlap.
/// </summary>
public class InterGirtsArea {
  private BuildingSurface m_rSurface;
  private BuildingSurfaceBay m_rBay;
  private float m_fBottom;
  private float m_fTop;
  private Girt m_rBottomGirt;
  private Girt m_rTopGirt;
  private Studs m_oStuds = new Studs();

  public InterGirtsArea(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay, float a_fBottom, float a_fTop, Girt a_rBottomGirt, Girt a_rTopGirt) {
    m_rSurface = a_rSurface;
    m_rBay = a_rBay;
    m_fBottom = a_fBottom;
    m_fTop = a_fTop;
    m_rBottomGirt = a_rBottomGirt;
    m_rTopGirt = a_rTopGirt;
  }

  public BuildingSurface Surface { get { return m_rSurface; } }
  public BuildingSurfaceBay Bay { get { return m_rBay; } }
  public float Bottom { get { return m_fBottom; } }
  public float Top { get { return m_fTop; } }
  public Girt BottomGirt { get { return m_rBottomGirt; } }
  public Girt TopGirt { get { return m_rTopGirt; } }
  public Studs Studs { get { return m_oStuds; } }

  /// <summary>
  /// The accessory's stud spans a_fCenter ± a_fWidth / 2 in bay x: centre 2 and width 1.2 give
  /// 1.4 to 2.6. A stud it already had here is replaced.
  /// </summary>
  public void Attach(Accessory a_rAccessory, float a_fCenter, float a_fWidth) {
    float fHalfWidth = a_fWidth * 0.5f;
    m_oStuds.AddStud(new Stud(a_rAccessory, new SnapAnchor(a_fCenter - fHalfWidth, a_fCenter + fHalfWidth), EStudType.Standard));
  }

  public void Detach(Accessory a_rAccessory) {
    m_oStuds.RemoveStud(a_rAccessory);
  }

  /// <summary>
  /// Null when the accessory is not attached here.
  /// </summary>
  public Stud GetAccessoryStud(Accessory a_rAccessory) {
    return m_oStuds.GetStud(a_rAccessory);
  }
}
