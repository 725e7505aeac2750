using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of names the user picks one from. selectedIndex is the picked item's index in items.
/// </summary>
public class DropdownList : MonoBehaviour {
  public List<string> items = new List<string>();
  public int selectedIndex = 0;

  /// <summary>
  /// -1 when the list is empty; otherwise kept within the items.
  /// </summary>
  public int SelectedIndex {
    get {
      if (items.Count == 0) {
        return -1;
      }
      return Mathf.Clamp(selectedIndex, 0, items.Count - 1);
    }
  }

  /// <summary>
  /// Empty when the list is.
  /// </summary>
  public string SelectedItemName {
    get {
      int iSelectedIndex = SelectedIndex;
      if (iSelectedIndex < 0) {
        return string.Empty;
      }
      return items[iSelectedIndex];
    }
  }

  /// <summary>
  /// Selects the item with this name, case aside. False, with the selection unchanged, when there
  /// is none.
  /// </summary>
  public bool SelectItem(string a_oItemName) {
    for (int iIndex = 0; iIndex < items.Count; ++iIndex) {
      if (string.Equals(items[iIndex], a_oItemName, System.StringComparison.OrdinalIgnoreCase)) {
        selectedIndex = iIndex;
        return true;
      }
    }
    return false;
  }
}
