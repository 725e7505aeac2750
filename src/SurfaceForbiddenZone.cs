using UnityEngine;

/// <summary>
/// A rectangle of a surface that an accessory keeps for itself, in the frame of the surface's
/// Origin (x along the surface, y up).
/// </summary>
public class SurfaceForbiddenZone {
  private Accessory m_rAccessory;
  private Rect m_oRectangleBounds;

  public SurfaceForbiddenZone(Accessory a_rAccessory, Rect a_oRectangleBounds) {
    m_rAccessory = a_rAccessory;
    m_oRectangleBounds = a_oRectangleBounds;
  }

  public Accessory Accessory { get { return m_rAccessory; } }
  public Rect RectangleBounds { get { return m_oRectangleBounds; } }
}
