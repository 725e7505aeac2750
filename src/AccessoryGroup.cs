using System.Collections.Generic;

/// <summary>
/// The accessory types shown together in one group of the toolbar.
/// </summary>
[System.Serializable]
public class AccessoryGroup {
  public string groupName;
  public List<Accessory> accessoryPrefabs = new List<Accessory>();
}
