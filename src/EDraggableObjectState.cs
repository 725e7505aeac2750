/// <summary>
/// DraggableObject starts OnIcon, goes to Dragging, then to OnSurface or back to OnIcon.
/// </summary>
public enum EDraggableObjectState {
  OnIcon,
  Dragging,
  OnSurface
}
