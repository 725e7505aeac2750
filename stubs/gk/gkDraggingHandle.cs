// Stand-in for the gk toolkit (not the toolkit itself): a touch handle reporting a drag (start and current pointer position in screen pixels, start and stop events).
using UnityEngine;

// The host feeds the pointer, in screen pixels: Press starts a drag, MoveTo moves, Release ends it.
public class gkDraggingHandle : MonoBehaviour
{
	public System.Action<gkDraggingHandle> onStartDragging;
	public System.Action<gkDraggingHandle> onStopDragging;

	private bool m_bDragging;
	private bool m_bHasDraggingPosition;
	private Vector2 m_f2DraggingPosition;
	private Vector2 m_f2DraggingStartPosition;

	public bool IsDragging { get { return m_bDragging; } }
	public Vector2 DraggingPosition { get { return m_f2DraggingPosition; } }
	public Vector2 DraggingStartPosition { get { return m_f2DraggingStartPosition; } }

	// False after ForceDraggingStart until the pointer first moves (read by gkDraggingMover).
	internal bool HasDraggingPosition { get { return m_bHasDraggingPosition; } }

	// Starts a drag from code, as if the pointer were already down on the handle, from its last
	// position. Does nothing while dragging.
	public void ForceDraggingStart()
	{
		if (m_bDragging)
			return;
		m_f2DraggingStartPosition = m_f2DraggingPosition;
		m_bHasDraggingPosition = false;
		StartDragging();
	}

	// Host side. An inactive or disabled handle, or one already dragging, ignores the press: false.
	public bool Press(Vector2 a_f2ScreenPosition)
	{
		if (m_bDragging || isActiveAndEnabled == false)
			return false;
		m_f2DraggingPosition = a_f2ScreenPosition;
		m_f2DraggingStartPosition = a_f2ScreenPosition;
		m_bHasDraggingPosition = true;
		StartDragging();
		return true;
	}

	public void MoveTo(Vector2 a_f2ScreenPosition)
	{
		m_f2DraggingPosition = a_f2ScreenPosition;
		if (m_bDragging)
			m_bHasDraggingPosition = true;
	}

	// False when there was no drag.
	public bool Release()
	{
		if (m_bDragging == false)
			return false;
		m_bDragging = false;
		if (onStopDragging != null)
			onStopDragging(this);
		return true;
	}

	private void StartDragging()
	{
		m_bDragging = true;
		if (onStartDragging != null)
			onStartDragging(this);
	}
}
