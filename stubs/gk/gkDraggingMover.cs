// Stand-in for the gk toolkit (not the toolkit itself): moves a transform under the pointer of a dragging handle, on the plane facing the camera through the transform.
using UnityEngine;

// While dragging, each Update puts transformToDrag where the ray from the camera through the pointer
// meets the plane facing the camera (normal = camera forward) through the transform's current position.
public class gkDraggingMover : MonoBehaviour
{
	public gkDraggingHandle draggingHandle;
	// When left empty, this object's own transform (set in Awake).
	public Transform transformToDrag;
	public Camera draggingMovementCamera;

	public Camera DraggingMovementCamera { get { return draggingMovementCamera; } }

	public bool IsDragging { get { return draggingHandle != null && draggingHandle.IsDragging; } }

	private void Awake()
	{
		if (transformToDrag == null)
			transformToDrag = transform;
	}

	private void Update()
	{
		if (IsDragging == false || draggingHandle.HasDraggingPosition == false || draggingMovementCamera == null)
			return;

		Ray oRay = draggingMovementCamera.ScreenPointToRay(draggingHandle.DraggingPosition);
		Vector3 f3PlaneNormal = draggingMovementCamera.transform.forward;
		float fDenominator = Vector3.Dot(oRay.direction, f3PlaneNormal);
		if (Mathf.Abs(fDenominator) < 1e-9f)
			return;
		float fDistance = Vector3.Dot(transformToDrag.position - oRay.origin, f3PlaneNormal) / fDenominator;
		if (fDistance < 0.0f)
			return;
		transformToDrag.position = oRay.origin + oRay.direction * fDistance;
	}
}
