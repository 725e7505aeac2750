/// <summary>
/// What a WallFrameDisplayedItem shows. Lines have a zero width or height; zones are rectangles;
/// arrows run along the dimension they show.
/// </summary>
public enum EWallFrameDisplayedItemType {
  Girt,
  Stud,
  PanelLine,
  OnePanelFromSideLine,
  UnderGutterLine,
  GirtZone,
  AccessoryZone,
  SurfaceForbiddenZone,
  ColumnZone,
  WidthArrow,
  HeightArrow,
  PositionXArrow,
  PositionYArrow
}
