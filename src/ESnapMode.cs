/// <summary>
/// The directions a value may move to snap. BiDirectionnal: both ways. Increasing: only towards
/// greater values. Decreasing: only towards smaller values.
/// </summary>
public enum ESnapMode {
  BiDirectionnal,
  Increasing,
  Decreasing
}
