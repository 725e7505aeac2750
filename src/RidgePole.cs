using UnityEngine;

/// <summary>
/// The ridge along the top edge of a double-pitch roof side, a child of that side's Origin. Its
/// local x runs along the ridge, in the same direction as the roof side's x, and its local z points
/// straight down, so an accessory turned to its frame lies level on the ridge.
/// </summary>
public class RidgePole : MonoBehaviour {
  private float m_fLength = 0.0f;

  /// <summary>
  /// The ridge end at the roof side's x = 0, in BuildingSurfaces' space.
  /// </summary>
  public Vector3 Begin { get { return ToBuildingSurfacesSpace(Vector3.zero); } }

  /// <summary>
  /// The ridge end at the roof side's x = Length, in BuildingSurfaces' space.
  /// </summary>
  public Vector3 End { get { return ToBuildingSurfacesSpace(new Vector3(m_fLength, 0.0f, 0.0f)); } }

  /// <summary>
  /// Places the pole on the top edge of its roof side, a_fRoofSurfaceHeight up the slope from the
  /// eave, turned by the slope about x so that its z points down.
  /// </summary>
  public void UpdateRidgePole(float a_fLength, float a_fRoofSurfaceHeight, float a_fRoofSlope) {
    m_fLength = a_fLength;
    transform.localPosition = new Vector3(0.0f, a_fRoofSurfaceHeight, 0.0f);
    transform.localRotation = Quaternion.Euler(a_fRoofSlope, 0.0f, 0.0f);
  }

  private Vector3 ToBuildingSurfacesSpace(Vector3 a_f3LocalPosition) {
    Vector3 f3WorldPosition = transform.TransformPoint(a_f3LocalPosition);
    BuildingSurfaces rBuildingSurfaces = BuildingSurfaces.Instance;
    if (rBuildingSurfaces == null) {
      return f3WorldPosition;
    }
    return rBuildingSurfaces.transform.InverseTransformPoint(f3WorldPosition);
  }
}
