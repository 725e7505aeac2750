/// <summary>
/// Names an accessory's type and reads its parameters from Parameters_Accessories.
/// </summary>
[System.Serializable]
public class AccessoryTypeParameters {
  public string accessoryID;

  public AccessoryParameters AccessoryParameters { get { return Parameters_Accessories.Instance.GetAccessoryParameters(accessoryID); } }
}
