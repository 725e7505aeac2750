/// <summary>
/// The axes along which an accessory may be placed. Listeners of onPlacementChange
/// recompute what depends on the position.
/// </summary>
[System.Serializable]
public class AccessoryPlacementReferential {
  public bool canBePlacedHorizontally = true;
  public bool canBePlacedVertically = true;

  public System.Action onPlacementChange;
}
