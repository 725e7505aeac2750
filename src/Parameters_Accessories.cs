using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The parameters of each accessory type, found by name.
/// </summary>
public class Parameters_Accessories : MonoBehaviour {
  private static Parameters_Accessories ms_oInstance;

  public List<AccessoryParameters> accessoriesParameters = new List<AccessoryParameters>();

  public static Parameters_Accessories Instance { get { return ms_oInstance; } }

  /// <summary>
  /// Null for an unknown name.
  /// </summary>
  public AccessoryParameters GetAccessoryParameters(string a_sAccessoryName) {
    return accessoriesParameters.Find(rParameters => rParameters.accessoryName == a_sAccessoryName);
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
