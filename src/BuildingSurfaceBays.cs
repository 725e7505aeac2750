using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bays of one surface, split along its x. A child of the surface's Origin, so its transform is
/// the surface frame; each bay is a child of it placed at the bay's start.
/// </summary>
public class BuildingSurfaceBays : MonoBehaviour {
  private List<BuildingSurfaceBay> m_oBays = new List<BuildingSurfaceBay>();

  /// <summary>
  /// In order along x, the first bay starting at x = 0.
  /// </summary>
  public List<BuildingSurfaceBay> BayList { get { return m_oBays; } }

  /// <summary>
  /// Splits the surface, a_fSurfaceLength long, into a_iBayCount equal bays. Existing bays are
  /// kept and updated, missing ones are created and extra ones destroyed. a_oSurfaceOutline is the
  /// surface's outline in the surface frame; a_oBracedBays gives each bay's Braced.
  /// </summary>
  public void UpdateBays(int a_iBayCount, float a_fSurfaceLength, List<Vector2> a_oSurfaceOutline, List<bool> a_oBracedBays) {
    while (m_oBays.Count > a_iBayCount) {
      BuildingSurfaceBay rExtraBay = m_oBays[m_oBays.Count - 1];
      m_oBays.RemoveAt(m_oBays.Count - 1);
      // Hidden at once, since Destroy only takes effect at the end of the frame.
      rExtraBay.gameObject.SetActive(false);
      Destroy(rExtraBay.gameObject);
    }

    while (m_oBays.Count < a_iBayCount) {
      GameObject oBayObject = new GameObject("Bay" + (m_oBays.Count + 1));
      oBayObject.transform.parent = transform;
      oBayObject.transform.localRotation = Quaternion.identity;
      oBayObject.transform.localScale = Vector3.one;
      m_oBays.Add(oBayObject.AddComponent<BuildingSurfaceBay>());
    }

    float fBayLength = a_fSurfaceLength / a_iBayCount;
    for (int iBayIndex = 0; iBayIndex < a_iBayCount; ++iBayIndex) {
      m_oBays[iBayIndex].UpdateBay(iBayIndex * fBayLength, fBayLength, a_oSurfaceOutline, a_oBracedBays[iBayIndex]);
    }
  }
}
