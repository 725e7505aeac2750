/// <summary>
/// How a selected accessory may be placed.
/// </summary>
[System.Serializable]
public class AccessorySelectionParameters {
  public AccessoryPlacementReferential placementReferential = new AccessoryPlacementReferential();
}
