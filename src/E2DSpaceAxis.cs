/// <summary>
/// The two axes of a 2D space, X and Y.
/// </summary>
public enum E2DSpaceAxis {
  X,
  Y
}
