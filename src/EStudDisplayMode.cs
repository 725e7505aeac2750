/// <summary>
/// Show is the default. Highlight draws in WallFramesRenderer's highlight colour. Hide draws
/// nothing.
/// </summary>
public enum EStudDisplayMode {
  Show,
  Highlight,
  Hide
}
