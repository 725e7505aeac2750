using UnityEngine;

/// <summary>
/// The cladding panels of one surface, laid side by side along its x from 0. A child of the
/// surface's Origin, so its transform is the surface frame. Both values follow the surface and
/// BuildingShapeAndDimensions as they are now.
/// </summary>
public class BuildingSurfacePanels : MonoBehaviour {
  // Lengths this close under a whole number of panels take that number, not one more.
  private const float mc_fPanelCountTolerance = 0.001f;

  [SerializeField]
  [HideInInspector]
  private BuildingSurface m_rSurface = null;

  public float PanelWidth {
    get { return BuildingShapeAndDimensions.Instance.GetPanelWidth(m_rSurface.surfaceType); }
  }

  /// <summary>
  /// The panels needed to cover the surface's length, the last one cut: length 24 with panels of
  /// 1.0 gives 24, with panels of 0.9 gives 27.
  /// </summary>
  public int PanelCount {
    get {
      float fPanelWidth = PanelWidth;
      if (fPanelWidth <= 0.0f) {
        return 0;
      }
      float fLength = m_rSurface.Polygon.ComputeLocalWidth();
      return Mathf.Max(0, Mathf.CeilToInt(fLength / fPanelWidth - mc_fPanelCountTolerance));
    }
  }

  public void Initialize(BuildingSurface a_rSurface) {
    m_rSurface = a_rSurface;
  }
}
