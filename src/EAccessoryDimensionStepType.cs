/// <summary>
/// Step kinds for an accessory dimension: None or ThirdOfAPanel.
/// </summary>
public enum EAccessoryDimensionStepType {
  None,
  ThirdOfAPanel
}
