using UnityEngine;

/// <summary>
/// Width and height of an accessory on its surface. Each setter raises its own event, then
/// onSizeChange, only when the value changes.
/// </summary>
public class AccessorySize : MonoBehaviour {
  public Accessory accessory;

  public System.Action onWidthChange;
  public System.Action onHeightChange;
  public System.Action onSizeChange;

  [SerializeField]
  private Vector2 m_f2Size = Vector2.one;

  public float Width {
    get { return m_f2Size.x; }
    set { Size = new Vector2(value, m_f2Size.y); }
  }

  public float Height {
    get { return m_f2Size.y; }
    set { Size = new Vector2(m_f2Size.x, value); }
  }

  public Vector2 Size {
    get { return m_f2Size; }
    set {
      bool bWidthChange = m_f2Size.x != value.x;
      bool bHeightChange = m_f2Size.y != value.y;
      m_f2Size = value;
      if (bWidthChange && onWidthChange != null) {
        onWidthChange();
      }
      if (bHeightChange && onHeightChange != null) {
        onHeightChange();
      }
      if ((bWidthChange || bHeightChange) && onSizeChange != null) {
        onSizeChange();
      }
    }
  }

  /// <summary>
  /// Half the size: the distance from the centre to the sides.
  /// </summary>
  public Vector2 Extent { get { return m_f2Size * 0.5f; } }
}
