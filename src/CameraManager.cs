using UnityEngine;

/// <summary>
/// Moves the camera to a view point over an interpolation time.
/// </summary>
public class CameraManager : MonoBehaviour {
  private static CameraManager ms_oInstance;

  public static CameraManager Instance { get { return ms_oInstance; } }

  public void GoToViewPoint(CameraViewPoint a_rViewPoint, float a_fInterpolationDuration, bool a_bFollowViewPoint) {
    throw new System.NotImplementedException();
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
