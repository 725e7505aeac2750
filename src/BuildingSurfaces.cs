using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the building's surfaces from BuildingShapeAndDimensions, as children of this object, and
/// rebuilds them when the dimensions change. This object's space is the building's: width along
/// +x from the left side wall at x = 0, length along +z from the front end wall at z = 0, height
/// along +y from the ground at y = 0.
/// The surfaces are made once, in Awake, and shaped there when BuildingShapeAndDimensions.Instance
/// exists (else at Start); WallFrames, which takes Surfaces in its own Awake, must come after. They
/// are kept: a rebuild reshapes them in place, and only RoofRight comes and goes from Surfaces
/// (its object is deactivated under a single pitch). WallFrames is initialized after each build,
/// and at Start for the first one.
/// </summary>
public class BuildingSurfaces : MonoBehaviour {
  private static BuildingSurfaces ms_oInstance;

  private List<BuildingSurface> m_oSurfaces = new List<BuildingSurface>();
  private List<BuildingSurface> m_oAllSurfaces = new List<BuildingSurface>();
  private bool m_bListeningToDimensions = false;

  public static BuildingSurfaces Instance { get { return ms_oInstance; } }

  /// <summary>
  /// Front, Back, Left, Right, RoofLeft, then RoofRight under a double pitch only. The list is
  /// refilled in place on each rebuild.
  /// </summary>
  public List<BuildingSurface> Surfaces { get { return m_oSurfaces; } }

  /// <summary>
  /// Null for a surface the building does not have now (RoofRight under a single pitch).
  /// </summary>
  public BuildingSurface GetSurface(ESurface a_eSurface) {
    foreach (BuildingSurface rSurface in m_oSurfaces) {
      if (rSurface.surface == a_eSurface) {
        return rSurface;
      }
    }
    return null;
  }

  private void Awake() {
    if (ms_oInstance == null) {
      ms_oInstance = this;
    } else {
      Debug.LogWarning("A singleton can only be instantiated once!");
      Destroy(gameObject);
      return;
    }

    CreateSurfaces();
    ListenToDimensionsAndUpdate(false);
  }

  /// <summary>
  /// WallFrames is usually made after this object, so its first initialization waits for Start.
  /// Dimensions made after this object's Awake are taken here.
  /// </summary>
  private void Start() {
    if (!m_bListeningToDimensions) {
      ListenToDimensionsAndUpdate(true);
    }
    InitializeWallFrames();
  }

  private void ListenToDimensionsAndUpdate(bool a_bWarnIfMissing) {
    BuildingShapeAndDimensions rDimensions = BuildingShapeAndDimensions.Instance;
    if (rDimensions == null) {
      if (a_bWarnIfMissing) {
        Debug.LogWarning("BuildingSurfaces can't build the surfaces without BuildingShapeAndDimensions.Instance.");
      }
      return;
    }
    rDimensions.onChange += OnDimensionsChange;
    m_bListeningToDimensions = true;

    UpdateSurfaces();
  }

  private void OnDestroy() {
    if (m_bListeningToDimensions && BuildingShapeAndDimensions.Instance != null) {
      BuildingShapeAndDimensions.Instance.onChange -= OnDimensionsChange;
    }
    m_bListeningToDimensions = false;
  }

  /// <summary>
  /// The accessories placed on the old shape go with it.
  /// </summary>
  private void OnDimensionsChange() {
    foreach (BuildingSurface rSurface in m_oAllSurfaces) {
      rSurface.Accessories.RemoveAllAccessories();
    }
    UpdateSurfaces();
    InitializeWallFrames();
  }

  private void CreateSurfaces() {
    CreateSurface(ESurface.Front, ESurfaceType.EndWall);
    CreateSurface(ESurface.Back, ESurfaceType.EndWall);
    CreateSurface(ESurface.Left, ESurfaceType.SideWall);
    CreateSurface(ESurface.Right, ESurfaceType.SideWall);
    CreateSurface(ESurface.RoofLeft, ESurfaceType.Roof);
    CreateSurface(ESurface.RoofRight, ESurfaceType.Roof);
  }

  private void CreateSurface(ESurface a_eSurface, ESurfaceType a_eSurfaceType) {
    GameObject oSurfaceObject = new GameObject(a_eSurface.ToString());
    oSurfaceObject.transform.parent = transform;
    oSurfaceObject.transform.localPosition = Vector3.zero;
    oSurfaceObject.transform.localRotation = Quaternion.identity;
    oSurfaceObject.transform.localScale = Vector3.one;

    BuildingSurface rSurface = oSurfaceObject.AddComponent<BuildingSurface>();
    rSurface.surface = a_eSurface;
    rSurface.surfaceType = a_eSurfaceType;
    rSurface.Initialize();

    m_oAllSurfaces.Add(rSurface);
  }

  /// <summary>
  /// Every surface is reshaped, RoofRight too while it is out of the list, so it is ready when the
  /// roof goes back to a double pitch.
  /// </summary>
  private void UpdateSurfaces() {
    bool bDoublePitch = BuildingShapeAndDimensions.Instance.RoofType == ERoofType.DoublePitch;

    m_oSurfaces.Clear();
    foreach (BuildingSurface rSurface in m_oAllSurfaces) {
      bool bExists = (rSurface.surface != ESurface.RoofRight) || bDoublePitch;
      rSurface.gameObject.SetActive(bExists);
      rSurface.UpdateShape();
      if (bExists) {
        m_oSurfaces.Add(rSurface);
      }
    }
  }

  private void InitializeWallFrames() {
    if (WallFrames.Instance == null) {
      return;
    }
    if (StandardGirtsHeights.Instance == null) {
      Debug.LogWarning("WallFrames can't be initialized without StandardGirtsHeights.Instance.");
      return;
    }
    WallFrames.Instance.Initialize();
  }
}
