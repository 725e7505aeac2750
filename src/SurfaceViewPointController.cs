/*
 * Keeps a camera view point at a fixed pose relative to a building surface's polygon-plane
 * transform. In play mode, Awake records the view point's offset from the initial surface's plane.
 * GoToSurface reapplies that offset to another surface's plane, moves the camera to the view point
 * through CameraManager, and raises onGoToSurface. In the editor, OnLateUpdate carries the view
 * point along whenever the plane moves. Otherwise it re-saves the current relative pose, so moving
 * the view point by hand changes the stored offset. TargetTransformValue holds each position and
 * rotation pair.
 */
using UnityEngine;
using System;

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/SurfaceViewPointAnchor")]
[ExecuteInEditMode]
public class SurfaceViewPointController : BuildingSurfaceAttribute {
	// Class TargetTransformValue :
	private class TargetTransformValue {
		public Vector3 position;
		public Quaternion rotation;
		
		public TargetTransformValue( Transform a_rTransform ) { SaveTransform( a_rTransform ); }
		public TargetTransformValue() {}
		
		public void SaveTransform( Transform a_rTransform ) {
			position = a_rTransform.position;
			rotation = a_rTransform.rotation;
		}
		
		public void ApplyTransform( Transform a_rTransform ) {
			a_rTransform.position = position;
			a_rTransform.rotation = rotation;
		}
		
		public void CopyFrom( TargetTransformValue a_rTransformValue ) {
			position = a_rTransformValue.position;
			rotation = a_rTransformValue.rotation;
		}
		
		/// <summary>
		/// Maps B's position through A's rotation and translation, and sets the rotation to B times
		/// the inverse of A's rotation.
		/// </summary>
		public static TargetTransformValue ComputeMovement( TargetTransformValue a_rTargetTransformValueA, TargetTransformValue a_rTargetTransformValueB ) {
			TargetTransformValue oMovement = new TargetTransformValue();
			Matrix4x4 oMatrix = Matrix4x4.TRS( a_rTargetTransformValueA.position, a_rTargetTransformValueA.rotation, Vector3.one );
			oMovement.position = oMatrix.MultiplyPoint( a_rTargetTransformValueB.position );
			oMovement.rotation = a_rTargetTransformValueB.rotation * Quaternion.Inverse( a_rTargetTransformValueA.rotation );
			return oMovement;
		}
		
		/// <summary>
		/// Rotates the stored position by the stored rotation, adds it to the transform's position,
		/// and post-multiplies the rotation.
		/// </summary>
		public void ApplyMovement( Transform a_rTransform ) {
			Matrix4x4 oMatrix = Matrix4x4.TRS( Vector3.zero, rotation, Vector3.one );
			a_rTransform.position = a_rTransform.position + oMatrix.MultiplyPoint( position );
			a_rTransform.rotation = a_rTransform.rotation * rotation;
		}
		
		/// <summary>
		/// Reverses ComputeOffset, so a pose saved against one origin can be rebuilt against
		/// another origin.
		/// </summary>
		public void ApplyOffset( Transform a_rTransformOrigin, Transform a_rTransformToOffset ) {
			// TransformPoint includes the origin's scale, so the offset scales with the target.
			a_rTransformToOffset.position = a_rTransformOrigin.TransformPoint( position );
			a_rTransformToOffset.rotation = a_rTransformOrigin.rotation * rotation;
		}
		
		public void ComputeOffset( Transform a_rTransformOrigin, Transform a_rTransformOffseted ) {
			// InverseTransformPoint expresses the offseted position in the origin's local space,
			// scale included.
			position = a_rTransformOrigin.InverseTransformPoint( a_rTransformOffseted.position );
			rotation = Quaternion.Inverse( a_rTransformOrigin.rotation ) * a_rTransformOffseted.rotation;
		}
		
		public static TargetTransformValue CreateOffset( Transform a_rTransformOrigin, Transform a_rTransformOffseted ) {
			TargetTransformValue oOffset = new TargetTransformValue();
			oOffset.ComputeOffset( a_rTransformOrigin, a_rTransformOffseted );
			return oOffset;
		}
		
		public bool IsEqualTo( TargetTransformValue a_rTargetTransformValue ) {
			// Unity's == on Vector3 and Quaternion is approximate, so tiny drift counts as equal.
			return position == a_rTargetTransformValue.position && rotation == a_rTargetTransformValue.rotation;
		}
	}
	
	// Variables and events :
	/// <summary>
	/// An event emitted when the view goes to a surface.
	/// </summary>
	public Action
		< BuildingSurface // A_rSurfaceToGoTo
		, Vector3 // a_f3PickingPoint
		> onGoToSurface;
	
	public CameraViewPoint surfaceCameraViewPoint;
	
	/// <summary>
	/// Only this reference is serialized; the two TargetTransformValue fields start null after each
	/// load.
	/// </summary>
	[SerializeField]
	private Transform m_rTarget;
	/// <summary>
	/// The target's world pose as last seen in the editor, used to detect when the target moves.
	/// </summary>
	private TargetTransformValue m_rLastTargetTransformValue;
	/// <summary>
	/// The view point's pose in the target's local space; in play mode it is computed only in
	/// Awake.
	/// </summary>
	private TargetTransformValue m_rInitialOffsetFromTarget;
	
	private BuildingSurface m_rLookedSurface = null;
	
	
	// Public methods :
	public void GoToSurface( BuildingSurface a_rSurfaceToGoTo, float a_fInterpolationDuration, Vector3 a_f3PickingPoint ) {
		MakeViewPointLookToSurface( a_rSurfaceToGoTo );
		MakeCameraGoToViewPoint( a_fInterpolationDuration );
		
		if( onGoToSurface != null )
			onGoToSurface( a_rSurfaceToGoTo, a_f3PickingPoint );
	}
	
	
	// BuildingSurfaceAttribute :
	
	protected override void OnLateUpdate() {
		if( !Application.isPlaying )
			UpdateViewPointOffsetFromTargetInEditor();
	}
	
	protected override void OnSurfaceChange() {
		InitializeTargetAndOffsetInEditor();
	}
	
	
	// Priavte methods :
	
	void Awake() {
		// Play mode computes the offset once; edit mode also sets up the tracking snapshot used by
		// OnLateUpdate.
		if( Application.isPlaying )
			ComputeInitialOffsetFromTarget();
		else
			InitializeTargetAndOffsetInEditor();
	}
	
	/// <summary>
	/// Computes the initial offset from the target.
	/// Called only from Awake.
	/// </summary>
	private void ComputeInitialOffsetFromTarget() {
		SetTargetFromInitialSurface();
		// With no surface there is no target, and the offset stays unset.
		if( m_rTarget != null ) {
			m_rInitialOffsetFromTarget = TargetTransformValue.CreateOffset( m_rTarget, transform );
		}
	}
	
	private void SetTargetFromInitialSurface() {
		// Surface is read again on every call, so a changed surface switches the target.
		BuildingSurface oSurface = Surface;
		if( oSurface == null )
			m_rTarget = null;
		else
			m_rTarget = oSurface.Polygon.polygonXYPlaneTransform;
	}
	
	/// <summary>
	/// Places the view point relative to the new target, using the initial offset.
	/// </summary>
	private void ApplyInitialOffsetToNewTarget( Transform a_rNewTarget ) {
		if( a_rNewTarget != null ) {
			m_rInitialOffsetFromTarget.ApplyOffset( a_rNewTarget, transform );
		}
	}
	
	private void MakeViewPointLookToSurface( BuildingSurface a_rSurfaceToGoTo ) {
		m_rLookedSurface = a_rSurfaceToGoTo;
		// Only the plane transform of the new surface is used; its offset comes from the initial
		// surface.
		ApplyInitialOffsetToNewTarget( m_rLookedSurface.Polygon.polygonXYPlaneTransform );
	}
	
	private void MakeCameraGoToViewPoint( float a_fInterpolationDuration ) {
		CameraManager.Instance.GoToViewPoint( surfaceCameraViewPoint, a_fInterpolationDuration, false );
	}
	
	private void InitializeTargetAndOffsetInEditor() {
		SetTargetFromInitialSurface();
		m_rInitialOffsetFromTarget = new TargetTransformValue();
		m_rLastTargetTransformValue = new TargetTransformValue();
		SaveInitialOffsetFromTarget();
	}
	
	private void SaveInitialOffsetFromTarget() {
		if( m_rTarget != null ) {
			// Both the snapshot and the offset are taken from the current poses, so nothing moves
			// here.
			m_rLastTargetTransformValue.CopyFrom( new TargetTransformValue( m_rTarget ) );
			m_rInitialOffsetFromTarget.ComputeOffset( m_rTarget, transform );
		}
	}
	
	/// <summary>
	/// Updates the view point's position with the new target's transform, based on its last offset.
	/// Called from OnLateUpdate, only outside play mode.
	/// </summary>
	private void UpdateViewPointOffsetFromTargetInEditor() {
		SetTargetFromInitialSurface();
		if( m_rTarget == null )
			return ;
		TargetTransformValue oCurrentTargetTransformValue = new TargetTransformValue( m_rTarget );
		
		// The two values are null after a reload because they are not serialized, and then the
		// else branch rebuilds them.
		if( m_rLastTargetTransformValue != null && m_rInitialOffsetFromTarget != null ) {
			// If the target moved, the view point is first placed back at the saved offset. The
			// re-save that follows then finds the same offset, so the view point simply follows
			// the target.
			if( !oCurrentTargetTransformValue.IsEqualTo( m_rLastTargetTransformValue ) )
				m_rInitialOffsetFromTarget.ApplyOffset( m_rTarget, transform );
			// If the target did not move, this captures any manual edit of the view point as the
			// new offset.
			SaveInitialOffsetFromTarget();
		} else {
			InitializeTargetAndOffsetInEditor();
		}
	}
}
