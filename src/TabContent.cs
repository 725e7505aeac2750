using UnityEngine;

/// <summary>
/// The content of a tab: onOpenTab is raised when its tab opens.
/// </summary>
public class TabContent : MonoBehaviour {
  public System.Action onOpenTab;

  public void OpenTab() {
    if (onOpenTab != null) {
      onOpenTab();
    }
  }
}
