using UnityEngine;

/// <summary>
/// One thing WallFramesRenderer shows, in the surface's frame (x along the surface, y up), with
/// the colour it is shown in.
/// </summary>
public class WallFrameDisplayedItem {
  private EWallFrameDisplayedItemType m_eType;
  private Rect m_oBounds;
  private Color m_oColor;

  public WallFrameDisplayedItem(EWallFrameDisplayedItemType a_eType, Rect a_oBounds, Color a_oColor) {
    m_eType = a_eType;
    m_oBounds = a_oBounds;
    m_oColor = a_oColor;
  }

  public EWallFrameDisplayedItemType Type { get { return m_eType; } }
  public Rect Bounds { get { return m_oBounds; } }
  public Color Color { get { return m_oColor; } }
}
