using UnityEngine;

/// <summary>
/// A text input of the user interface. Text is what the user typed, empty when nothing was.
/// </summary>
public class TextField : MonoBehaviour {
  public string text = string.Empty;

  public string Text {
    get { return text; }
    set { text = (value != null) ? value : string.Empty; }
  }
}
