/*
 * Keeps one SurfaceFrames per building surface in a single scene-wide instance and answers queries
 * for a surface's forbidden zones, a bay's girts, girt anchors and inter-girt areas. Awake
 * registers the first instance and builds the surface frames from the surfaces listed at that
 * moment, while later duplicates destroy their object. Initialize then sets up every bay's frames.
 * Lookups go from surface to bay to the part wanted, and give null or an empty list when either
 * key is not found.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/WallFrames/WallFrames")]
public class WallFrames : MonoBehaviour {
  private static WallFrames ms_oInstance;
  
  private Dictionary<BuildingSurface, SurfaceFrames>	m_oFramesBySurface = new Dictionary<BuildingSurface, SurfaceFrames>();
  private List<SurfaceFrames> m_oSurfacesFrames = new List<SurfaceFrames>();

  /// <summary>
  /// Null until the first instance's Awake has run.
  /// </summary>
  public static WallFrames Instance { get { return ms_oInstance; } }

  /// <summary>
  /// GetSurfaceForbiddenZones gives null for a surface not registered at Awake, so both forbidden
  /// zone methods require a registered surface.
  /// </summary>
  public void AddForbiddenZone(BuildingSurface a_rSurface, Accessory a_rAccessory, Vector2 a_f2Center, Vector2 a_f2Size) {
    GetSurfaceForbiddenZones(a_rSurface).AddForbiddenZone(a_rAccessory, a_f2Center, a_f2Size);
  }
  public void RemoveForbiddenZone(BuildingSurface a_rSurface, Accessory a_rAccessory) {
    GetSurfaceForbiddenZones(a_rSurface).RemoveForbiddenZone(a_rAccessory);
  }

  /// <summary>
  /// The index goes straight to the GirtList indexer with no range check here; an unknown surface
  /// or bay gives null.
  /// </summary>
  public Girt GetGirt(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay, int a_iGirtIndex) {
    Girts rBayGirts;
    if (TryGetGirts(a_rSurface, a_rBay, out rBayGirts)) {
      return rBayGirts.GirtList[a_iGirtIndex];
    }
    return null;
  }

  public Girts GetGirts(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay) {
    Girts rBayGirts;
    if (TryGetGirts(a_rSurface, a_rBay, out rBayGirts)) {
      return rBayGirts;
    }
    return null;
  }

  public SurfaceForbiddenZones GetSurfaceForbiddenZones(BuildingSurface a_rSurface) {
    SurfaceFrames rSurfaceFrames;
    if (m_oFramesBySurface.TryGetValue(a_rSurface, out rSurfaceFrames)) {
        return rSurfaceFrames.ForbiddenZones;
    }
    return null;
  }

  /// <summary>
  /// Gives a fresh empty list instead of null when not found, so callers can iterate without a
  /// check.
  /// </summary>
  public List<SnapAnchor> GetGirtsAnchors(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay) {
    Girts rBayGirts;
    if (TryGetGirts(a_rSurface, a_rBay, out rBayGirts)) {
      return rBayGirts.Anchors;
    }
    return new List<SnapAnchor>();
  }

  public InterGirtsAreas GetInterGirtsAreas(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay) {
    InterGirtsAreas rInterGirtsAreas;
    if (TryGetInterGirtsAreas(a_rSurface, a_rBay, out rInterGirtsAreas)) {
      return rInterGirtsAreas;
    }
    return null;
  }

  /// <summary>
  /// Flattens the areas of every bay, in bay order, into a new list; an unknown surface gives an
  /// empty list.
  /// </summary>
  public List<InterGirtsArea> GetAllInterGirtsAreas(BuildingSurface a_rSurface) {
    List<InterGirtsArea> oInterGirtsAreas = new List<InterGirtsArea>();

    SurfaceFrames rSurfaceFrames;
    if (m_oFramesBySurface.TryGetValue(a_rSurface, out rSurfaceFrames)) {
      foreach (BayFrames rBayFrames in rSurfaceFrames.BayFramesList) {
        foreach (InterGirtsArea rInterGirtsArea in rBayFrames.InterGirtsAreas.InterGirtsAreaList) {
          oInterGirtsAreas.Add(rInterGirtsArea);
        }
      }
    }

    return oInterGirtsAreas;
  }

  public void Initialize() {
    foreach (SurfaceFrames rSurfaceFrames in m_oSurfacesFrames) {
      rSurfaceFrames.Initialize();
    }
  }

  /// <summary>
  /// The early return stops a duplicate from building frames while its object is being destroyed.
  /// </summary>
  private void Awake() {
    if (ms_oInstance == null) {
      ms_oInstance = this;
    } else {
      Debug.LogWarning("A singleton can only be instantiated once!");
      Destroy(gameObject);
      return;
    }

    CreateSurfacesFrames();
  }

  private void CreateSurfacesFrames() {
    m_oFramesBySurface.Clear();
    m_oSurfacesFrames.Clear();

    // Reads the surface list once, so surfaces added afterwards get no frames, and a surface
    // listed twice makes Dictionary.Add throw.
    foreach (BuildingSurface rSurface in BuildingSurfaces.Instance.Surfaces) {
      SurfaceFrames rSurfaceFrames = new SurfaceFrames(rSurface);
      m_oFramesBySurface.Add(rSurface, rSurfaceFrames);
      m_oSurfacesFrames.Add(rSurfaceFrames);
    }
  }

  /// <summary>
  /// A null surface reaches Dictionary.TryGetValue, which throws, whereas a null bay just gives
  /// false.
  /// </summary>
  private bool TryGetBayFrames(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay, out BayFrames a_rBayFrames) {
    a_rBayFrames = null;

    SurfaceFrames rSurfaceFrames;
    if (m_oFramesBySurface.TryGetValue(a_rSurface, out rSurfaceFrames) && 
        rSurfaceFrames.TryGetBayFrames(a_rBay, out a_rBayFrames)) {
      return true;
    }
    
    return false;
  }

  private bool TryGetGirts(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay, out Girts a_rGirts) {
    a_rGirts = null;

    BayFrames rBayFrames;
    if (TryGetBayFrames(a_rSurface, a_rBay, out rBayFrames)) {
      a_rGirts = rBayFrames.Girts;
      return true;
    }

    return false;
  }

  private bool TryGetInterGirtsAreas(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay, out InterGirtsAreas a_rInterGirtsAreas) {
    a_rInterGirtsAreas = null;

    BayFrames rBayFrames;
    if (TryGetBayFrames(a_rSurface, a_rBay, out rBayFrames)) {
      a_rInterGirtsAreas = rBayFrames.InterGirtsAreas;
      return true;
    }

    return false;
  }
}
