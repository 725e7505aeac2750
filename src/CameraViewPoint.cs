using UnityEngine;

/// <summary>
/// A pose the camera can go to: this object's position and rotation.
/// </summary>
public class CameraViewPoint : MonoBehaviour {
}
