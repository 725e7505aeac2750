using UnityEngine;

/// <summary>
/// A component tied to one building surface. Setting Surface calls OnSurfaceChange.
/// </summary>
public abstract class BuildingSurfaceAttribute : MonoBehaviour {
  [SerializeField]
  private BuildingSurface m_rSurface;

  public BuildingSurface Surface {
    get { return m_rSurface; }
    set {
      if (m_rSurface != value) {
        m_rSurface = value;
        OnSurfaceChange();
      }
    }
  }

  protected virtual void OnLateUpdate() {
  }

  protected virtual void OnSurfaceChange() {
  }

  private void LateUpdate() {
    OnLateUpdate();
  }
}
