using UnityEngine;

/// <summary>
/// Creates accessories from their prefabs, duplicates and destroys them.
/// </summary>
public class AccessoryFactory : MonoBehaviour {
  private static AccessoryFactory ms_oInstance;

  public static AccessoryFactory Instance { get { return ms_oInstance; } }

  /// <summary>
  /// The copy is made at its icon, under a_rParent, and waits there to be dragged.
  /// </summary>
  public Accessory CreateAccessory(Accessory a_rAccessoryPrefab, Transform a_rParent) {
    Accessory oAccessory = Instantiate(a_rAccessoryPrefab, a_rParent) as Accessory;
    oAccessory.name = a_rAccessoryPrefab.name;
    oAccessory.Initialize();
    return oAccessory;
  }

  /// <summary>
  /// The copy keeps the source's size and parameters. It is not a first-order duplicate.
  /// </summary>
  public Accessory DuplicateAccessory(Accessory a_rAccessory) {
    Accessory oAccessory = a_rAccessory.duplicatedAccessoryState.CreateDuplicate();
    oAccessory.Initialize();
    return oAccessory;
  }

  /// <summary>
  /// The accessory leaves every surface it is on, so its removal listeners release what it holds,
  /// then it is destroyed. With a_bRemoveFromList false the surfaces keep it listed.
  /// </summary>
  public void DestroyAccessory(Accessory a_rAccessory, bool a_bRemoveFromList) {
    foreach (BuildingSurface rSurface in a_rAccessory.Surfaces.ToArray()) {
      if (a_rAccessory.Surfaces.Contains(rSurface)) {
        rSurface.Accessories.RemoveAccessory(a_rAccessory, a_bRemoveFromList);
      }
    }
    Destroy(a_rAccessory.gameObject);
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
