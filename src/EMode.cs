/// <summary>
/// Two modes, None and Surface.
/// </summary>
public enum EMode {
  None,
  Surface
}
