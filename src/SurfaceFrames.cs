/*
 * Builds one BayFrames per bay of a building surface, kept both in bay order and in a lookup keyed
 * by bay, alongside the surface's forbidden zones. Initialize rebuilds them and sets each up with
 * the standard girt heights for the surface type.
 */
using System.Collections.Generic;
using UnityEngine;

public class SurfaceFrames {
  private BuildingSurface m_rSurface;

  private SurfaceForbiddenZones m_oForbiddenZones = new SurfaceForbiddenZones();
  private List<BayFrames> m_oBaysFrames = new List<BayFrames>();
  private Dictionary<BuildingSurfaceBay, BayFrames>	m_oFramesByBay = new Dictionary<BuildingSurfaceBay, BayFrames>();
  
  public SurfaceFrames(BuildingSurface a_rSurface) {
    m_rSurface = a_rSurface;

    CreateBaysFrames();
  }

  public SurfaceForbiddenZones ForbiddenZones { get { return m_oForbiddenZones; } }
  public List<BayFrames> BayFramesList { get { return m_oBaysFrames; } }
  
  public bool TryGetBayFrames(BuildingSurfaceBay a_rBay, out BayFrames a_rBayFrames) {
    a_rBayFrames = null;

    if (a_rBay != null && m_oFramesByBay.TryGetValue(a_rBay, out a_rBayFrames)) {
      return true;
    }
    
    return false;
  }
  
  /// <summary>
  /// Rebuilds the bay frames first, so any BayFrames obtained before this call is no longer listed,
  /// while the forbidden zones object is kept. Every bay spans heights from 0 up to the polygon's
  /// local height.
  /// </summary>
  public void Initialize() {
    CreateBaysFrames();

    float f1SurfaceStartHeight = 0f;
    float f1SurfaceEndHeight = m_rSurface.Polygon.ComputeLocalHeight();

    StandardGirtsHeights rStandardGirtsHeightsGrid = StandardGirtsHeights.Instance;

    foreach (BayFrames rBayFrames in m_oBaysFrames) {
      rBayFrames.Initialize(rStandardGirtsHeightsGrid.GetStandardGirtsHeights(m_rSurface.surfaceType), f1SurfaceStartHeight, f1SurfaceEndHeight);
    }
  }

  /// <summary>
  /// Dictionary.Add throws if the bay list holds the same bay twice.
  /// </summary>
  private void CreateBaysFrames() {
    m_oBaysFrames.Clear();
    m_oFramesByBay.Clear();
    
    foreach (BuildingSurfaceBay rBay in m_rSurface.Bays.BayList) {
      BayFrames rBayFrames = new BayFrames(m_rSurface, rBay);
      m_oBaysFrames.Add(rBayFrames);
      m_oFramesByBay.Add(rBay, rBayFrames);
    }
  }
}
