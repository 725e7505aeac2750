/*
 * Pans the surface view point as a finger drags, and after GoToSurface shifts it so the picked
 * point sits under the viewport center. Each touch becomes a camera ray that is moved so it starts
 * from draggedTransform rather than the real camera, then meets the surface's polygon plane. While
 * dragging, Update moves by the gap between the last and the current touch points on the surface,
 * and LateUpdate samples the touch point again after the move. MoveOnSurface clamps every move so
 * the viewport's safe zone stays within the surface bounds.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/SurfaceViewPointDraggingMover")]
public class SurfaceViewPointDraggingMover : MonoBehaviour {
	public gkDraggingHandle draggingHandle;
	public Camera cameraComponent;
	
	public Transform draggedTransform;
	public SurfaceViewPointController surfaceViewPointController;
	/// <summary>
	/// Sampled in LateUpdate after each move, so the next delta measures only new finger motion and
	/// not the view's own shift.
	/// </summary>
	private Vector3 m_f3LastDraggingTouchPositionLocalToSurface;
	
	// Aera choosing variables :
	public float safeZoneWidthInViewportPercent = 0.75f;
	public float safeZoneTopInViewportPercent = 0.75f;
	public float safeZoneBottomInViewportPercent = 0.15f;
	
	
	void Awake() {
		draggingHandle.onStartDragging  += this.OnStartDragging;
		surfaceViewPointController.onGoToSurface  += this.OnGoToSurface;
	}
	
	void OnDestroy() {
		draggingHandle.onStartDragging  -= this.OnStartDragging;
		surfaceViewPointController.onGoToSurface  -= this.OnGoToSurface;
	}
	
	void Update() {
		if( draggingHandle.IsDragging )
			UpdateDragging();
	}
	
	void LateUpdate() {
		if( draggingHandle.IsDragging )
			m_f3LastDraggingTouchPositionLocalToSurface = ComputeSurfaceTouchLocalPosition( ModeManager.Instance.EditedSurface, draggingHandle.DraggingPosition );
	}
	
	
	private void OnGoToSurface( BuildingSurface a_rSurface, Vector3 a_f3PickingPoint ) {
		// Begin is the surface point under the viewport center and End is the picked point, so the
		// view moves by their difference and the picked point lands under the center, unless
		// clamping stops it.
		Vector3 f3UsualSurfaceTouchLocalPosition = ComputeSurfaceTouchLocalPosition_WithCursorInViewPointSpace( a_rSurface, new Vector2(0.5f,0.5f) );
		Vector3 f3PickingPointLocalPosition = a_rSurface.transform.InverseTransformPoint( a_f3PickingPoint );
		MoveOnSurface( a_rSurface, f3UsualSurfaceTouchLocalPosition, f3PickingPointLocalPosition );
	}
	
	private void OnStartDragging( gkDraggingHandle a_rDraggingHandle ) {
		// Initialize paramaterters for the upcoming dragging :
		m_f3LastDraggingTouchPositionLocalToSurface = ComputeSurfaceTouchLocalPosition( ModeManager.Instance.EditedSurface, draggingHandle.DraggingStartPosition );
	}
	
	private void UpdateDragging() {
		BuildingSurface oEditedSurface = ModeManager.Instance.EditedSurface;
		Vector3 f3CurrentDraggingTouchPositionLocalToSurface = ComputeSurfaceTouchLocalPosition( oEditedSurface, draggingHandle.DraggingPosition );
		// Begin is the current touch point and End the last one, so the view moves against the
		// finger and the surface appears to follow it.
		MoveOnSurface( oEditedSurface, f3CurrentDraggingTouchPositionLocalToSurface, m_f3LastDraggingTouchPositionLocalToSurface );
	}
	
	private void MoveOnSurface( BuildingSurface a_rSurface, Vector3 a_f3SurfacePosition_Begin, Vector3 a_f3SurfacePosition_End ) {
		if( a_rSurface == null )
			return ;
		
		// We calculate the distance between the two points :
		gkPolygon2DWithTransform oSurfaceResource = a_rSurface.Polygon;
		Transform oSurfaceTransform = oSurfaceResource.polygonXYPlaneTransform;
		// Converting to Vector2 drops z, so only movement within the plane counts.
		Vector2 f2CursorMovementOnSurface = a_f3SurfacePosition_End - a_f3SurfacePosition_Begin;
		
		// We apply the direction where the cursor moved to the finger :
		Vector2 f2FingerPosition = ComputeSurfaceTouchLocalPosition_WithCursorInViewPointSpace( a_rSurface, Vector2.one * 0.5f );
		Vector2 f2TargetedFingerPosition = f2FingerPosition + f2CursorMovementOnSurface;
		
		// We get the size of the surface :
		Vector2 f2SurfaceSize = oSurfaceResource.ComputeLocalSize();
		
		// We get the safe zone fof the finger :
		Vector2 f2SafeZonePosition_BasisWidth = ComputeSurfaceTouchLocalPosition_WithCursorInViewPointSpace( a_rSurface, new Vector2( 0.5f + safeZoneWidthInViewportPercent * 0.5f, 0 ) );
		Vector2 f2SafeZonePosition_InverseBasisWidth = ComputeSurfaceTouchLocalPosition_WithCursorInViewPointSpace( a_rSurface, new Vector2( 0.5f - safeZoneWidthInViewportPercent * 0.5f, 0 ) );
		Vector2 f2SafeZonePosition_BasisHeight = ComputeSurfaceTouchLocalPosition_WithCursorInViewPointSpace( a_rSurface, new Vector2( 0, 0.5f + safeZoneTopInViewportPercent * 0.5f ) );
		Vector2 f2SafeZonePosition_InverseBasisHeight = ComputeSurfaceTouchLocalPosition_WithCursorInViewPointSpace( a_rSurface, new Vector2( 0, 0.5f - safeZoneBottomInViewportPercent * 0.5f ) );
		
		Vector2 f2SafeZoneOffsetFromMouse_BasisWidthHeight = new Vector2( f2SafeZonePosition_BasisWidth.x, f2SafeZonePosition_BasisHeight.y ) - f2FingerPosition;
		Vector2 f2SafeZoneOffsetFromMouse_InverseBasisWidthHeight =new Vector2( f2SafeZonePosition_InverseBasisWidth.x, f2SafeZonePosition_InverseBasisHeight.y ) - f2FingerPosition;
		
		// The surface is treated as a box of ComputeLocalSize centered on the local origin. With
		// width 4 and safe-zone edges 1.5 either side of center, x is limited to [-0.5, 0.5].
		Vector2 f2MinSafeZone = -f2SurfaceSize * 0.5f - f2SafeZoneOffsetFromMouse_InverseBasisWidthHeight;
		Vector2 f2MaxSafeZone = f2SurfaceSize * 0.5f - f2SafeZoneOffsetFromMouse_BasisWidthHeight;
		
		// If the safe zone is wider than the surface, x is pinned to the middle. With width 2 and
		// edges at ±1.5, the range is [0.5, -0.5] and x is fixed at 0.
		if( f2MinSafeZone.x > f2MaxSafeZone.x ) {
			float fMeanValue = f2MaxSafeZone.x + ( f2MinSafeZone.x - f2MaxSafeZone.x ) * 0.5f;
			f2MinSafeZone.x = fMeanValue;
			f2MaxSafeZone.x = fMeanValue;
		}
		// If the safe zone is taller than the surface, y is pinned to the lower bound, which puts
		// the safe zone's bottom edge on the surface's bottom edge.
		if( f2MinSafeZone.y > f2MaxSafeZone.y ) {
			float fMeanValue = f2MinSafeZone.y;
			f2MinSafeZone.y = fMeanValue;
			f2MaxSafeZone.y = fMeanValue;
		}
		
		f2TargetedFingerPosition.x = Mathf.Clamp( f2TargetedFingerPosition.x, f2MinSafeZone.x, f2MaxSafeZone.x );
		f2TargetedFingerPosition.y = Mathf.Clamp( f2TargetedFingerPosition.y, f2MinSafeZone.y, f2MaxSafeZone.y );
		
		// The movement is recomputed from the clamped position, so the view never goes past the
		// bounds.
		f2CursorMovementOnSurface = f2TargetedFingerPosition - f2FingerPosition;
		// We transpose the movement to the local surface :
		Vector3 f3MovementOnLocalSurface = oSurfaceTransform.TransformDirection( f2CursorMovementOnSurface );
		// We transpose the movementToSurface to the local transform :
		Vector3 f3MovementOnXYAligned = draggedTransform.InverseTransformDirection( f3MovementOnLocalSurface );
		// We apply this transpose to the transform.
		Vector3 f3PositionToBeUpdated = draggedTransform.localPosition + f3MovementOnXYAligned;
		draggedTransform.localPosition = f3PositionToBeUpdated;
	}
	
	private Vector3 ComputeSurfaceTouchLocalPosition( BuildingSurface a_rSurface, Vector2 a_f2CursorPosition ) {
		Vector3 f3SurfaceTouchPosition;
		
		// Camera ray :
		Ray oCameraRay = cameraComponent.ScreenPointToRay( a_f2CursorPosition );
		// Transform ray into surface viewpoint ray :
		Ray oModifiedRay = TransformCameraRayIntoViewPointRay( oCameraRay );
		
		a_rSurface.Polygon.RaycastPolygonPlane( oModifiedRay, out f3SurfaceTouchPosition );
		// This result is local to the polygon plane; the viewport variant below returns positions
		// local to the surface's own transform.
		f3SurfaceTouchPosition = a_rSurface.Polygon.polygonXYPlaneTransform.InverseTransformPoint( f3SurfaceTouchPosition );
		return f3SurfaceTouchPosition;
	}
	
	private Vector3 ComputeSurfaceTouchLocalPosition_WithCursorInViewPointSpace( BuildingSurface a_rSurface, Vector2 a_f2CursorPositionInViewPointSpace ) {
		Vector3 f3SurfaceTouchPosition;
		
		// Camera ray :
		Ray oCameraRay = cameraComponent.ViewportPointToRay( a_f2CursorPositionInViewPointSpace );
		// Transform ray into surface viewpoint ray :
		Ray oModifiedRay = TransformCameraRayIntoViewPointRay( oCameraRay );
		
		a_rSurface.Polygon.RaycastPolygonPlane( oModifiedRay, out f3SurfaceTouchPosition );
		// This result is local to the surface transform, matching the InverseTransformPoint of the
		// picking point in OnGoToSurface.
		f3SurfaceTouchPosition = a_rSurface.transform.InverseTransformPoint( f3SurfaceTouchPosition );
		return f3SurfaceTouchPosition;
	}
	
	/// <summary>
	/// Puts the ray in the camera's local space, then rebuilds it relative to draggedTransform, as
	/// if the camera sat at the view point.
	/// </summary>
	private Ray TransformCameraRayIntoViewPointRay( Ray oCameraRay ) {
		return new Ray() {
			origin    = draggedTransform.TransformPoint(     cameraComponent.transform.InverseTransformPoint( oCameraRay.origin    ) ),
			direction = draggedTransform.TransformDirection( cameraComponent.transform.InverseTransformDirection( oCameraRay.direction ) )
		};
	}
}
