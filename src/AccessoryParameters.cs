/// <summary>
/// The parameters of one accessory type, found by its name in Parameters_Accessories.
/// </summary>
[System.Serializable]
public class AccessoryParameters {
  public string accessoryName;
  public AccessoryDimension width = new AccessoryDimension();
  public AccessoryDimension height = new AccessoryDimension();
}
