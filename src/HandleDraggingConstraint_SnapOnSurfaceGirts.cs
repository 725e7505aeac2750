/*
 * Keeps a vertical size handle that is being dragged over a whole surface, across the inter-girt
 * areas of several bays, and gives callers the same constraint through the static Compute methods.
 * The static ConstrainPosition works in surface-origin y. Every area's bottom girt becomes a snap
 * target, and it also bounds the handle only when a standard stud of that bay lies under the
 * accessory's width. Forbidden-zone anchors act both as bounds and as snap targets. The value is
 * snapped within the attached girt thickness, then clamped between 0 and the outline height above
 * the accessory.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu( "PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/Handle/HandleDraggingConstraint_SnapOnSurfaceGirts" )]
public class HandleDraggingConstraint_SnapOnSurfaceGirts : HandleDraggingConstraint
{
	/// <summary>
	/// Used as the snap tolerance, and as the margin by which a stud must overlap the accessory
	/// before it blocks a girt.
	/// </summary>
	private const float mc_fOverlapTolerance = 0.01f;

	private static float GirtAttachementDistance
	{
		get
		{
			return Parameters_Girts.Instance.AttachedGirtThickness;
		}
	}

	/// <summary>
	/// Adds the wanted size to the accessory's current bottom and returns the constrained top y
	/// itself. Example: centre 2, height 1 and wanted size 1.5 give bottom 1.5 and a wanted top of
	/// 3.0.
	/// </summary>
	public static float ComputeConstrainedSize( float a_fWantedSize, Accessory a_rSelectedAccessory, BuildingSurface a_rSurface, List<InterGirtsArea> a_rInterGirtsAreaList )
	{
		float fRes;

		float fHWantedSizeTop = ( a_rSurface.Origin.InverseTransformPoint( a_rSelectedAccessory.transform.position ).y - a_rSelectedAccessory.size.Height * 0.5f ) + a_fWantedSize;

		float fConstrainedTop = ConstrainPosition( fHWantedSizeTop, ESelectionHandleType.Top, a_rSelectedAccessory, a_rSurface, a_rInterGirtsAreaList );

		fRes = fConstrainedTop;

		return fRes;
	}

	public static float ComputeConstrainedPositionMin( float a_fWantedBottom, Accessory a_rSelectedAccessory, BuildingSurface a_rSurface, List<InterGirtsArea> a_rInterGirtsAreaList )
	{
		float fBottomWithConstraints = ConstrainPosition( a_fWantedBottom, ESelectionHandleType.Bottom, a_rSelectedAccessory, a_rSurface, a_rInterGirtsAreaList );

		return fBottomWithConstraints;
	}

	/// <summary>
	/// The value is constrained as a top edge, then lowered by the height to give the bottom
	/// position.
	/// </summary>
	public static float ComputeConstrainedPositionMax( float a_fWantedTop, Accessory a_rSelectedAccessory, BuildingSurface a_rSurface, List<InterGirtsArea> a_rInterGirtsAreaList )
	{
		float fSelectedAccessoryHeight = a_rSelectedAccessory.size.Height;
		float fTopWithConstraints = ConstrainPosition( a_fWantedTop, ESelectionHandleType.Top, a_rSelectedAccessory, a_rSurface, a_rInterGirtsAreaList );

		return fTopWithConstraints - fSelectedAccessoryHeight;
	}

	void LateUpdate()
	{
		if ( DraggingHandle.IsDragging && SizeHandle.IsVertical )
		{
			ConstrainPosition( Surface, BaysInterGirtsAreaList );
		}
	}

	private void ConstrainPosition( BuildingSurface a_rSurface, List<InterGirtsArea> a_rInterGirtsAreaList )
	{
		Transform rCurrentTransform = DraggedTransform;
		Vector3 vLocalPosition = a_rSurface.Origin.InverseTransformPoint( rCurrentTransform.position );
		vLocalPosition.y = ConstrainPosition( vLocalPosition.y, SizeHandle.handleType, SelectedAccessory, a_rSurface, a_rInterGirtsAreaList );
		rCurrentTransform.position = a_rSurface.Origin.TransformPoint( vLocalPosition );
	}

	private static float ConstrainPosition( float a_fHandleHeight, ESelectionHandleType a_eHandleType, Accessory a_rSelectedAccessory, BuildingSurface a_rSurface, List<InterGirtsArea> a_rInterGirtsAreaList )
	{
		// A null list returns the value unchanged. The bounds start at 0 and at the outline's
		// local height.
		if ( a_rInterGirtsAreaList != null )
		{
			float fAccessoryCenter = a_rSurface.Origin.InverseTransformPoint( a_rSelectedAccessory.transform.position ).y;
			float fInfMin = 0.0f;
			float fSupMax = a_rSurface.Polygon.ComputeLocalHeight();

			Vector3 vLocalPosition = a_rSelectedAccessory.transform.localPosition;
			float fAccessoryAbscisse = vLocalPosition.x;
			float fAccessoryHalfWidth = a_rSelectedAccessory.size.Width * 0.5f;
			float fAccessoryWidthLeft = fAccessoryAbscisse - fAccessoryHalfWidth;
			float fAccessoryWidthRight = fAccessoryAbscisse + fAccessoryHalfWidth;

			List<SnapAnchor> rAnchors = new List<SnapAnchor>();

			foreach ( InterGirtsArea rInterGirtsArea in a_rInterGirtsAreaList )
			{
				BuildingSurfaceBay rBay = rInterGirtsArea.Bay;
				float fBayLocalY = rBay.transform.localPosition.y;

				// Only each area's bottom girt is read. Its anchor is offset by the bay's local y
				// before being compared with the accessory centre.
				Girt rBottomGirt = rInterGirtsArea.BottomGirt;
				if ( rBottomGirt != null )
				{
					SnapAnchor rSnapAnchor = new SnapAnchor( rBottomGirt.Anchor );
					rSnapAnchor.Offset( fBayLocalY );

					// A girt the accessory can pass through stays a snap target only. A blocking
					// girt also narrows the bounds: below the centre it raises the lower bound to
					// its Max, above the centre it lowers the upper bound to its Min, and across
					// the centre it limits the handle to its own range.
					if ( CanAccessoryPassThrough( rInterGirtsArea, a_rSelectedAccessory, fAccessoryWidthLeft, fAccessoryWidthRight ) )
					{
						rAnchors.Add( rSnapAnchor );
					}
					else
					{
						UpdateBoundsInf( rSnapAnchor.Max, fAccessoryCenter, ref fInfMin );
						UpdateBoundsInf( rSnapAnchor.Min, fAccessoryCenter, ref fInfMin );
						UpdateBoundsSup( rSnapAnchor.Max, fAccessoryCenter, ref fSupMax );
						UpdateBoundsSup( rSnapAnchor.Min, fAccessoryCenter, ref fSupMax );

						rAnchors.Add( rSnapAnchor );
					}
				}
			}

			List<SnapAnchor> rZones = WallFrames.Instance.GetSurfaceForbiddenZones( a_rSurface ).GetVerticalAnchors( a_rSelectedAccessory );
			
			foreach ( SnapAnchor rZone in rZones )
			{
				UpdateBoundsInf( rZone.Max, fAccessoryCenter, ref fInfMin );
				UpdateBoundsInf( rZone.Min, fAccessoryCenter, ref fInfMin );
				UpdateBoundsSup( rZone.Max, fAccessoryCenter, ref fSupMax );
				UpdateBoundsSup( rZone.Min, fAccessoryCenter, ref fSupMax );
			}

			rAnchors.AddRange( rZones );

			float fSnappedValue;
			// The snap comes before the clamp, so the bounds still win over a snapped value.
			if ( SnapUtility.Snap( a_fHandleHeight, GirtAttachementDistance, rAnchors, out fSnappedValue, ESnapMode.BiDirectionnal, mc_fOverlapTolerance ) )
			{
				a_fHandleHeight = fSnappedValue;
			}

			// The lower bound is never below 0, and the upper bound never exceeds the lower
			// outline hit above the accessory's edges.
			float fOverAccessorySurfaceHeight = GetOverAccessorySurfaceHeight( a_rSelectedAccessory, a_rSurface, fAccessoryWidthLeft, fAccessoryWidthRight );
			fInfMin = Mathf.Max( fInfMin, 0.0f );
			fSupMax = Mathf.Min( fSupMax, fOverAccessorySurfaceHeight );

			a_fHandleHeight = Mathf.Clamp( a_fHandleHeight, fInfMin, fSupMax );
		}

		return a_fHandleHeight;
	}

	/// <summary>
	/// Returns false as soon as a standard stud, other than the accessory's own, overlaps the
	/// accessory's span by more than the tolerance on both sides. Example: stud 2.0 to 2.1 in a bay
	/// at x 3 becomes 5.0 to 5.1. An accessory from 4.0 to 5.005 does not reach past 5.01, so it
	/// still passes.
	/// </summary>
	private static bool CanAccessoryPassThrough( InterGirtsArea a_rInterGirtsArea, Accessory a_rAccessory, float a_fAccessoryLeft, float a_fAccessoryRight )
	{
		Stud rAccessoryStud = a_rInterGirtsArea.GetAccessoryStud( a_rAccessory );
		BuildingSurfaceBay rBay = a_rInterGirtsArea.Bay;

		float fBayOffset;
		{
			Vector3 vLocalPosition = rBay.transform.localPosition;
			fBayOffset = vLocalPosition.x;
		}

		List<Stud> rStuds = a_rInterGirtsArea.Studs.StudsList;
		foreach ( Stud rStud in rStuds )
		{
			SnapAnchor rSnapAnchor = rStud.Anchor;
			if ( rStud != rAccessoryStud && rStud.StudType == EStudType.Standard )
			{
				SnapAnchor rSnapOffset = new SnapAnchor( rSnapAnchor );
				rSnapOffset.Offset( fBayOffset );

				if ( a_fAccessoryLeft < ( rSnapOffset.Max - mc_fOverlapTolerance ) && a_fAccessoryRight > ( rSnapOffset.Min + mc_fOverlapTolerance ) )
				{
					return false;
				}
			}
		}

		return true;
	}

	private static void UpdateBoundsInf( float a_fPotentialNewInf, float a_fAccessoryMin, ref float a_fCurrentInf )
	{
		if ( a_fPotentialNewInf <= a_fAccessoryMin )
		{
			if ( a_fPotentialNewInf > a_fCurrentInf )
			{
				a_fCurrentInf = a_fPotentialNewInf;
			}
		}
	}

	private static void UpdateBoundsSup( float a_fPotentialNewSup, float a_fAccessoryMax, ref float a_fCurrentSup )
	{
		if ( a_fPotentialNewSup >= a_fAccessoryMax )
		{
			if ( a_fPotentialNewSup < a_fCurrentSup )
			{
				a_fCurrentSup = a_fPotentialNewSup;
			}
		}
	}

	/// <summary>
	/// The rays start 0.1 up at each accessory edge, moved into the polygon's frame by the origin's
	/// local position, and the hits are moved back. The lower hit is returned, less
	/// ForbiddenHeightUnderGutter when that space is forbidden.
	/// </summary>
	private static float GetOverAccessorySurfaceHeight( Accessory a_rAccessory, BuildingSurface a_rSurface, float a_fAccessoryLeft, float a_fAccessoryRight )
	{
		Vector2 vOrigin = a_rSurface.Origin.localPosition;

		gkPolygon2D rPolygon = a_rSurface.Polygon.polygon2D;

		float fTolerance = 0.1f;

		Vector2 vLeftIntersect;

		Ray rLeftRay = new Ray( new Vector2( a_fAccessoryLeft, fTolerance ) + vOrigin, Vector3.up );
		rPolygon.RaycastPerimeter( rLeftRay, out vLeftIntersect );
		vLeftIntersect = vLeftIntersect - vOrigin;

		Vector2 vRightIntersect;

		Ray rRightRay = new Ray( new Vector2( a_fAccessoryRight, fTolerance ) + vOrigin, Vector3.up );
		rPolygon.RaycastPerimeter( rRightRay, out vRightIntersect );
		vRightIntersect = vRightIntersect - vOrigin;

		if ( ForbiddenSpaceUnderGutter.IsSpaceUnderGutterForbidden( a_rAccessory.draggingController.surfaceDraggingInfos ) )
		{
			vLeftIntersect.y -= ForbiddenSpaceUnderGutter.ForbiddenHeightUnderGutter;
			vRightIntersect.y -= ForbiddenSpaceUnderGutter.ForbiddenHeightUnderGutter;
		}

		return Mathf.Min( vLeftIntersect.y, vRightIntersect.y );
	}
}
