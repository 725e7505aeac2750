// Stand-in for the gk toolkit (not the toolkit itself): moves a transform under the pointer of a dragging handle, on the plane facing the camera through the drag's start point.
using UnityEngine;

/// <summary>
/// While draggingHandle is dragging, each Update puts transformToDrag where the ray from
/// draggingMovementCamera through the handle's pointer meets the plane that faces the camera
/// (normal = camera forward) and goes through transformToDrag's position at the first Update of
/// the drag. The transform's origin is thus kept under the pointer; constraints running in
/// LateUpdate can then move it along the camera's view without leaving the pointer. After
/// gkDraggingHandle.ForceDraggingStart the transform stays put until the pointer first moves.
/// </summary>
public class gkDraggingMover : MonoBehaviour
{
	public gkDraggingHandle draggingHandle;
	/// <summary>When left empty, this object's own transform (set in Awake).</summary>
	public Transform transformToDrag;
	public Camera draggingMovementCamera;

	private bool m_bMoving;
	private Vector3 m_f3DraggingPlanePoint;

	/// <summary>The camera through which the pointer moves the transform.</summary>
	public Camera DraggingMovementCamera { get { return draggingMovementCamera; } }

	/// <summary>True while the handle is dragging.</summary>
	public bool IsDragging { get { return draggingHandle != null && draggingHandle.IsDragging; } }

	// LIFECYCLE ====================================================================
	private void Awake()
	{
		if (transformToDrag == null)
		{
			transformToDrag = transform;
		}
	}

	private void Update()
	{
		if (IsDragging == false)
		{
			m_bMoving = false;
			return;
		}

		if (m_bMoving == false)
		{
			m_bMoving = true;
			m_f3DraggingPlanePoint = transformToDrag.position;
		}

		if (draggingHandle.HasDraggingPosition == false || draggingMovementCamera == null)
		{
			return;
		}

		Ray oRay = draggingMovementCamera.ScreenPointToRay(draggingHandle.DraggingPosition);
		Vector3 f3PlaneNormal = draggingMovementCamera.transform.forward;
		float fDenominator = Vector3.Dot(oRay.direction, f3PlaneNormal);
		if (Mathf.Abs(fDenominator) < 1e-9f)
		{
			return;
		}
		float fDistance = Vector3.Dot(m_f3DraggingPlanePoint - oRay.origin, f3PlaneNormal) / fDenominator;
		if (fDistance < 0.0f)
		{
			return;
		}
		transformToDrag.position = oRay.origin + oRay.direction * fDistance;
	}
}
