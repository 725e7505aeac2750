using System.Globalization;
using UnityEngine;

/// <summary>
/// One thing WallFramesRenderer shows, in the surface's frame (x along the surface, y up).
/// Accessory is the accessory the item belongs to (studs, accessory zones, surface zones, arrows),
/// else null. Value is the length an arrow shows, else 0.
/// </summary>
public class WallFrameDisplayedItem {
  private EWallFrameDisplayedItemType m_eType;
  private Rect m_oBounds;
  private Color m_oColor;
  private bool m_bHighlighted;
  private Accessory m_rAccessory;
  private float m_fValue;

  public WallFrameDisplayedItem(EWallFrameDisplayedItemType a_eType, Rect a_oBounds, Color a_oColor, bool a_bHighlighted, Accessory a_rAccessory, float a_fValue) {
    m_eType = a_eType;
    m_oBounds = a_oBounds;
    m_oColor = a_oColor;
    m_bHighlighted = a_bHighlighted;
    m_rAccessory = a_rAccessory;
    m_fValue = a_fValue;
  }

  public EWallFrameDisplayedItemType Type { get { return m_eType; } }
  public Rect Bounds { get { return m_oBounds; } }
  public Color Color { get { return m_oColor; } }
  public bool Highlighted { get { return m_bHighlighted; } }
  public Accessory Accessory { get { return m_rAccessory; } }
  public float Value { get { return m_fValue; } }

  /// <summary>
  /// For example "Girt x 0..4 y 1.1..1.2 colour (0,0,1,1)".
  /// </summary>
  public override string ToString() {
    string sText = m_eType + " x " + Format(m_oBounds.xMin) + ".." + Format(m_oBounds.xMax) + " y " + Format(m_oBounds.yMin) + ".." + Format(m_oBounds.yMax);
    if (m_eType >= EWallFrameDisplayedItemType.WidthArrow) {
      sText += " value " + Format(m_fValue);
    }
    if (m_rAccessory != null) {
      sText += " accessory " + m_rAccessory.name;
    }
    if (m_bHighlighted) {
      sText += " highlighted";
    }
    sText += " colour (" + Format(m_oColor.r) + "," + Format(m_oColor.g) + "," + Format(m_oColor.b) + "," + Format(m_oColor.a) + ")";
    return sText;
  }

  private static string Format(float a_fValue) {
    return a_fValue.ToString("0.###", CultureInfo.InvariantCulture);
  }
}
