using UnityEngine;

/// <summary>
/// Lays out an icon for each accessory type of a group that fits the edited surface.
/// </summary>
public class AccessoryIconsGroup : MonoBehaviour {
  public bool IsEmpty { get { throw new System.NotImplementedException(); } }

  public float GroupSize { get { throw new System.NotImplementedException(); } }

  public void Initialize(AccessoryGroup a_rAccessoryGroup) {
    throw new System.NotImplementedException();
  }

  public void Clear() {
    throw new System.NotImplementedException();
  }
}
