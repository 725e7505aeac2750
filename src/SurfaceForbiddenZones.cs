using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The forbidden zones of one surface, at most one per accessory, in surface coordinates. Every
/// query leaves out the asking accessory's own zone.
/// </summary>
public class SurfaceForbiddenZones {
  private List<SurfaceForbiddenZone> m_oForbiddenZones = new List<SurfaceForbiddenZone>();

  public List<SurfaceForbiddenZone> ForbiddenZonesList { get { return m_oForbiddenZones; } }

  /// <summary>
  /// Replaces the accessory's earlier zone. Centre (2, 1.5) and size (1, 3) give x 1.5 to 2.5 and
  /// y 0 to 3.
  /// </summary>
  public void AddForbiddenZone(Accessory a_rAccessory, Vector2 a_f2Center, Vector2 a_f2Size) {
    RemoveForbiddenZone(a_rAccessory);

    Rect oRectangleBounds = new Rect(a_f2Center.x - a_f2Size.x * 0.5f, a_f2Center.y - a_f2Size.y * 0.5f, a_f2Size.x, a_f2Size.y);
    m_oForbiddenZones.Add(new SurfaceForbiddenZone(a_rAccessory, oRectangleBounds));
  }

  /// <summary>
  /// Removing an accessory without a zone does nothing.
  /// </summary>
  public void RemoveForbiddenZone(Accessory a_rAccessory) {
    m_oForbiddenZones.RemoveAll(rZone => ReferenceEquals(rZone.Accessory, a_rAccessory));
  }

  /// <summary>
  /// The height span, yMin to yMax, of each other zone above or below the accessory: those whose
  /// width span overlaps the accessory's (touching does not count).
  /// </summary>
  public List<SnapAnchor> GetVerticalAnchors(Accessory a_rAccessory) {
    List<SnapAnchor> oAnchors = new List<SnapAnchor>();
    float fLeft = a_rAccessory.transform.localPosition.x - a_rAccessory.size.Extent.x;
    float fRight = a_rAccessory.transform.localPosition.x + a_rAccessory.size.Extent.x;

    foreach (SurfaceForbiddenZone rZone in m_oForbiddenZones) {
      if (!ReferenceEquals(rZone.Accessory, a_rAccessory) && rZone.RectangleBounds.xMin < fRight && rZone.RectangleBounds.xMax > fLeft) {
        oAnchors.Add(new SnapAnchor(rZone.RectangleBounds.yMin, rZone.RectangleBounds.yMax));
      }
    }

    return oAnchors;
  }

  /// <summary>
  /// The bottom and top of each other zone that lie within [a_fMin, a_fMax], ends included: a zone
  /// from 0.5 to 1.5 gives 1.5 between 1 and 3.
  /// </summary>
  public List<float> GetVerticalValues(Accessory a_rAccessory, float a_fMin, float a_fMax) {
    List<float> oValues = new List<float>();

    foreach (SnapAnchor rAnchor in GetVerticalAnchors(a_rAccessory)) {
      oValues.Add(rAnchor.Min);
      oValues.Add(rAnchor.Max);
    }

    return SnapUtility.GetValidSnapValues(oValues, a_fMin, a_fMax);
  }

  /// <summary>
  /// Each other zone's width span in the bay's x, widened by a_fOffset on both sides. See the
  /// overload taking the origin; the bay's origin is its x on the surface.
  /// </summary>
  public List<SnapAnchor> GetHorizontalAnchors(Accessory a_rAccessory, BuildingSurfaceBay a_rBay, float a_fOffset) {
    return GetHorizontalAnchors(a_rAccessory, a_rBay.transform.localPosition.x, a_fOffset);
  }

  /// <summary>
  /// Each other zone's width span measured from a_fOrigin (0 for surface x), widened by a_fOffset
  /// on both sides. A zone from 4 to 5, origin 3 and offset 0.1 give 0.9 to 2.1.
  /// </summary>
  public List<SnapAnchor> GetHorizontalAnchors(Accessory a_rAccessory, float a_fOrigin, float a_fOffset) {
    List<SnapAnchor> oAnchors = new List<SnapAnchor>();

    foreach (SurfaceForbiddenZone rZone in m_oForbiddenZones) {
      if (!ReferenceEquals(rZone.Accessory, a_rAccessory)) {
        oAnchors.Add(new SnapAnchor(rZone.RectangleBounds.xMin - a_fOffset - a_fOrigin, rZone.RectangleBounds.xMax + a_fOffset - a_fOrigin));
      }
    }

    return oAnchors;
  }
}
