using UnityEngine;

public class Parameters_ForbiddenZone : MonoBehaviour {
  private static Parameters_ForbiddenZone ms_oInstance;

  /// <summary>
  /// The clearance kept on each side of an accessory: a width of 1 becomes a zone of 1.2.
  /// </summary>
  public float accessoryForbiddenZoneThickness = 0.1f;

  /// <summary>
  /// The height under a gutter that accessories may not reach.
  /// </summary>
  public float forbiddenHeightUnderGutter = 0.2f;

  public static Parameters_ForbiddenZone Instance { get { return ms_oInstance; } }

  public float AccessoryForbiddenZoneThickness { get { return accessoryForbiddenZoneThickness; } }
  public float ForbiddenHeightUnderGutter { get { return forbiddenHeightUnderGutter; } }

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
