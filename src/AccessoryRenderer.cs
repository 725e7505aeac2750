/*
 * Keeps a reference to an accessory, which both the public field and the property read and set.
 */
using UnityEngine;

public class AccessoryRenderer : MonoBehaviour {
  public Accessory accessory;

  public Accessory Accessory { get { return accessory; } set { accessory = value; } }
}
