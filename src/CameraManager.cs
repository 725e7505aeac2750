using UnityEngine;

/// <summary>
/// Moves the camera, this object, to a view point over an interpolation time, on game time.
/// </summary>
public class CameraManager : MonoBehaviour {
  private static CameraManager ms_oInstance;

  private CameraViewPoint m_rViewPoint;
  private float m_fInterpolationDuration;
  private bool m_bFollowViewPoint;
  private bool m_bInterpolating = false;
  private float m_fInterpolationTime;
  private Vector3 m_f3StartPosition;
  private Quaternion m_oStartRotation;
  private Vector3 m_f3LastViewPointPosition;
  private Quaternion m_oLastViewPointRotation;

  public static CameraManager Instance { get { return ms_oInstance; } }

  /// <summary>
  /// The camera goes from where it is to the view point, aiming each frame at the view point's
  /// pose of that frame. Once there, it stays on the view point with a_bFollowViewPoint; without,
  /// it is left alone until the view point moves (a pan), then goes there again over the same time.
  /// </summary>
  public void GoToViewPoint(CameraViewPoint a_rViewPoint, float a_fInterpolationDuration, bool a_bFollowViewPoint) {
    m_rViewPoint = a_rViewPoint;
    m_fInterpolationDuration = a_fInterpolationDuration;
    m_bFollowViewPoint = a_bFollowViewPoint;
    StartInterpolation();
  }

  private void StartInterpolation() {
    m_bInterpolating = true;
    m_fInterpolationTime = 0.0f;
    m_f3StartPosition = transform.position;
    m_oStartRotation = transform.rotation;
  }

  private void Update() {
    if (m_rViewPoint == null) {
      return;
    }
    Transform rViewPoint = m_rViewPoint.transform;
    if (!m_bInterpolating && !m_bFollowViewPoint) {
      if (rViewPoint.position == m_f3LastViewPointPosition && rViewPoint.rotation == m_oLastViewPointRotation) {
        return;
      }
      StartInterpolation();
    }
    m_fInterpolationTime += Time.deltaTime;
    float fRatio = (m_fInterpolationTime < m_fInterpolationDuration) ? m_fInterpolationTime / m_fInterpolationDuration : 1.0f;
    m_bInterpolating = fRatio < 1.0f;
    transform.position = Vector3.Lerp(m_f3StartPosition, rViewPoint.position, fRatio);
    transform.rotation = Quaternion.Slerp(m_oStartRotation, rViewPoint.rotation, fRatio);
    m_f3LastViewPointPosition = rViewPoint.position;
    m_oLastViewPointRotation = rViewPoint.rotation;
  }

  private void Awake() {
    if (ms_oInstance == null) {
      ms_oInstance = this;
    } else {
      Debug.LogWarning("A singleton can only be instantiated once!");
      Destroy(gameObject);
      return;
    }
  }
}
