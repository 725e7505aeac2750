/// <summary>
/// Forward: the accessory's top hangs under the girt. Backward: the accessory's bottom sits on it.
/// </summary>
public enum EGirtAttachment {
  Forward,
  Backward
}
