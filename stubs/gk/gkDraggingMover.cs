// Stand-in for the gk toolkit (not the toolkit itself): moves a transform under the pointer of a dragging handle, on the plane facing the camera through the transform.
using UnityEngine;

/// <summary>
/// While draggingHandle is dragging, each Update puts transformToDrag where the ray from
/// draggingMovementCamera through the handle's pointer meets the plane that faces the camera
/// (normal = camera forward) and goes through transformToDrag's current position, so a transform
/// that constraints laid on a surface keeps that surface's depth. The transform's origin is thus
/// kept under the pointer; constraints running in LateUpdate can then move it along the camera's
/// view without leaving the pointer. After
/// gkDraggingHandle.ForceDraggingStart the transform stays put until the pointer first moves.
/// </summary>
public class gkDraggingMover : MonoBehaviour
{
	public gkDraggingHandle draggingHandle;
	/// <summary>When left empty, this object's own transform (set in Awake).</summary>
	public Transform transformToDrag;
	public Camera draggingMovementCamera;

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
		if (IsDragging == false || draggingHandle.HasDraggingPosition == false || draggingMovementCamera == null)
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
		float fDistance = Vector3.Dot(transformToDrag.position - oRay.origin, f3PlaneNormal) / fDenominator;
		if (fDistance < 0.0f)
		{
			return;
		}
		transformToDrag.position = oRay.origin + oRay.direction * fDistance;
	}
}
