using UnityEngine;

public class Parameters_Columns : MonoBehaviour {
  private static Parameters_Columns ms_oInstance;

  /// <summary>
  /// Half the width of a column; a column at a bay end covers that end ± this value.
  /// </summary>
  public float columnHalfWidth = 0.1f;

  public static Parameters_Columns Instance { get { return ms_oInstance; } }

  public float ColumnHalfWidth { get { return columnHalfWidth; } }

  private void Awake() {
    if (ms_oInstance == null) {
      ms_oInstance = this;
    } else {
      Debug.LogWarning("A singleton can only be instantiated once!");
      Destroy(gameObject);
      return;
    }
  }
}
