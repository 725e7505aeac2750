using UnityEngine;

public class Parameters_Girts : MonoBehaviour {
  private static Parameters_Girts ms_oInstance;

  /// <summary>
  /// The thickness of a girt: a girt at height 1.2 spans 1.1 to 1.2. It is also the distance
  /// within which an accessory's edge snaps onto a girt, a stud or a centre.
  /// </summary>
  public float attachedGirtThickness = 0.1f;

  public static Parameters_Girts Instance { get { return ms_oInstance; } }

  public float AttachedGirtThickness { get { return attachedGirtThickness; } }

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
