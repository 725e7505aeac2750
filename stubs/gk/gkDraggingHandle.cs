// Stand-in for the gk toolkit (not the toolkit itself): a touch handle reporting a drag (start and current pointer position in screen pixels, start and stop events).
using UnityEngine;

/// <summary>
/// The host feeds the pointer: Press at a screen point starts a drag, MoveTo moves the pointer,
/// Release ends the drag. Positions are in screen pixels, as Camera.ScreenPointToRay takes them.
/// </summary>
public class gkDraggingHandle : MonoBehaviour
{
	public System.Action<gkDraggingHandle> onStartDragging;
	public System.Action<gkDraggingHandle> onStopDragging;

	private bool m_bDragging;
	private bool m_bHasDraggingPosition;
	private Vector2 m_f2DraggingPosition;
	private Vector2 m_f2DraggingStartPosition;

	/// <summary>True from the start of a drag until its release.</summary>
	public bool IsDragging { get { return m_bDragging; } }

	/// <summary>The pointer's current position, in screen pixels.</summary>
	public Vector2 DraggingPosition { get { return m_f2DraggingPosition; } }

	/// <summary>Where the pointer was when the drag started, in screen pixels.</summary>
	public Vector2 DraggingStartPosition { get { return m_f2DraggingStartPosition; } }

	/// <summary>
	/// False after ForceDraggingStart until the host first moves the pointer: the drag then has no
	/// pointer position of its own yet. Read by gkDraggingMover.
	/// </summary>
	internal bool HasDraggingPosition { get { return m_bHasDraggingPosition; } }

	/// <summary>
	/// Starts a drag from code, as if the pointer were already down on the handle (for example on
	/// an object created under the finger). The start position is the handle's last pointer
	/// position; the drag has a pointer position of its own from the first MoveTo. Does nothing
	/// while already dragging.
	/// </summary>
	public void ForceDraggingStart()
	{
		if (m_bDragging)
		{
			return;
		}
		m_f2DraggingStartPosition = m_f2DraggingPosition;
		m_bHasDraggingPosition = false;
		StartDragging();
	}

	// HOST SIDE ===================================================================
	/// <summary>
	/// The pointer goes down on the handle at this screen point and the drag starts. An inactive or
	/// disabled handle, or one already dragging, ignores it and gives false.
	/// </summary>
	public bool Press(Vector2 a_f2ScreenPosition)
	{
		if (m_bDragging || isActiveAndEnabled == false)
		{
			return false;
		}
		m_f2DraggingPosition = a_f2ScreenPosition;
		m_f2DraggingStartPosition = a_f2ScreenPosition;
		m_bHasDraggingPosition = true;
		StartDragging();
		return true;
	}

	/// <summary>The pointer moves to this screen point.</summary>
	public void MoveTo(Vector2 a_f2ScreenPosition)
	{
		m_f2DraggingPosition = a_f2ScreenPosition;
		if (m_bDragging)
		{
			m_bHasDraggingPosition = true;
		}
	}

	/// <summary>
	/// The pointer is lifted: the drag ends and onStopDragging is raised. Gives false when there was
	/// no drag.
	/// </summary>
	public bool Release()
	{
		if (m_bDragging == false)
		{
			return false;
		}
		m_bDragging = false;
		if (onStopDragging != null)
		{
			onStopDragging(this);
		}
		return true;
	}

	// PRIVATE ======================================================================
	private void StartDragging()
	{
		m_bDragging = true;
		if (onStartDragging != null)
		{
			onStartDragging(this);
		}
	}
}
