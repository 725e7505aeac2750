/*
 * Keeps a horizontal size handle that is being dragged within a bay's inter-girt area, and gives
 * callers the same constraint through the static Compute methods. The static ConstrainPosition
 * works in bay-local x. It starts from the space between the column half-widths at both ends of
 * the bay. It narrows that space with studs and forbidden-zone anchors on each side of the
 * accessory centre, and with the bay outline at the accessory's top and bottom edges. Left and
 * right handles are shifted by the forbidden-zone thickness before the clamp and shifted back
 * after it.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu( "PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/Handle/HandleDraggingConstraint_SnapOnStud" )]
public class HandleDraggingConstraint_SnapOnStud : HandleDraggingConstraint
{
	/// <summary>
	/// The same centred approach is used along x. Example: centre 5 and wanted 2, with the right
	/// edge limited to 5.7, give halves 1 and 0.7, so the size is 1.4.
	/// </summary>
	public static float ComputeConstrainedSize( float a_fWantedSize, Accessory a_rSelectedAccessory, BuildingSurfaceBay a_rBay, InterGirtsArea a_rInterGirtsArea )
	{
		float fRes;

		float fHalfWantedSize = a_fWantedSize * 0.5f;

		float fSelectedAccessoryPositionX = a_rBay.transform.InverseTransformPoint( a_rSelectedAccessory.transform.position ).x;
		float fNewPositionMin = fSelectedAccessoryPositionX - fHalfWantedSize;
		float fNewPositionMax = fSelectedAccessoryPositionX + fHalfWantedSize;

		float fConstrainedLeft = ConstrainPosition( fNewPositionMin, ESelectionHandleType.Left, a_rSelectedAccessory, a_rBay, a_rInterGirtsArea );
		float fConstrainedRight = ConstrainPosition( fNewPositionMax, ESelectionHandleType.Right, a_rSelectedAccessory, a_rBay, a_rInterGirtsArea );

		float fHalfLimitedSize = Mathf.Min( fSelectedAccessoryPositionX - fConstrainedLeft, fConstrainedRight - fSelectedAccessoryPositionX );

		fRes = fHalfLimitedSize * 2.0f;

		return fRes;
	}

	/// <summary>
	/// The value is constrained as a Left handle, so the left edge keeps the forbidden-zone gap
	/// from what lies to its left.
	/// </summary>
	public static float ComputeConstrainedPositionMin( float a_fWantedLeft, Accessory a_rSelectedAccessory, BuildingSurfaceBay a_rBay, InterGirtsArea a_rInterGirtsArea )
	{
		float fLeftWithConstraints = ConstrainPosition( a_fWantedLeft, ESelectionHandleType.Left, a_rSelectedAccessory, a_rBay, a_rInterGirtsArea );

		return fLeftWithConstraints;
	}

	/// <summary>
	/// The wanted left position plus the width is constrained as a Right handle, then the width is
	/// removed again. Example: wanted 3 and width 1 give 4; if that is clamped to 3.6, the result
	/// is 2.6.
	/// </summary>
	public static float ComputeConstrainedPositionMax( float a_fWantedLeft, Accessory a_rSelectedAccessory, BuildingSurfaceBay a_rBay, InterGirtsArea a_rInterGirtsArea )
	{
		float fSelectedAccessoryWidth = a_rSelectedAccessory.size.Width;
		float fRightWithConstraints = ConstrainPosition( a_fWantedLeft + fSelectedAccessoryWidth, ESelectionHandleType.Right, a_rSelectedAccessory, a_rBay, a_rInterGirtsArea );

		return fRightWithConstraints - fSelectedAccessoryWidth;
	}

	/// <summary>
	/// Runs after all Update calls of the frame and only corrects horizontal handles.
	/// </summary>
	void LateUpdate()
	{
		if ( DraggingHandle.IsDragging && SizeHandle.IsHorizontal )
		{
			ConstrainPosition( Bay, InterGirtsArea );
		}
	}

	private void ConstrainPosition( BuildingSurfaceBay a_rBay, InterGirtsArea a_rContainingInterGirtsArea )
	{
		Transform rCurrentTransform = DraggedTransform;
		Vector3 vLocalPosition = a_rBay.transform.InverseTransformPoint( rCurrentTransform.position );
		// The handle type sets the direction of the forbidden-zone gap; Top and Bottom get none.
		vLocalPosition.x = ConstrainPosition( vLocalPosition.x, SizeHandle.handleType, SelectedAccessory, a_rBay, a_rContainingInterGirtsArea );
		rCurrentTransform.position = a_rBay.transform.TransformPoint( vLocalPosition );
	}

	private static float ConstrainPosition( float a_fHandleAbscisse, ESelectionHandleType a_eHandleType, Accessory a_rSelectedAccessory, BuildingSurfaceBay a_rBay, InterGirtsArea a_rContainingInterGirtsArea )
	{
		float fColumnHalfWidth = Parameters_Columns.Instance.ColumnHalfWidth;

		if ( a_rContainingInterGirtsArea != null )
		{
			float fAccessoryWidthOffset = 0.0f;
			// Example with thickness 0.05: a Right handle at 3.0 becomes 3.05. If a stud bounds it
			// at 3.0, the clamp gives 3.0 and the shift back gives 2.95, so the handle stays 0.05
			// short of the stud. Enum values not listed leave the offset at 0.
			switch ( a_eHandleType )
			{
				case ESelectionHandleType.Left:
					{
						fAccessoryWidthOffset = -Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness;
					}
					break;
				case ESelectionHandleType.Right:
					{
						fAccessoryWidthOffset = Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness;
					}
					break;
				case ESelectionHandleType.Top:
				case ESelectionHandleType.Bottom:
					{
						fAccessoryWidthOffset = 0.0f;
					}
					break;
			}

			a_fHandleAbscisse += fAccessoryWidthOffset;

			// The accessory's own stud is skipped in the loop below, so the stud it is attached to
			// does not bound it.
			SnapAnchor rAccessorySnapAnchorIfStud = null;
			{
				Stud rStud = a_rContainingInterGirtsArea.GetAccessoryStud( a_rSelectedAccessory );
				if ( rStud != null )
				{
					rAccessorySnapAnchorIfStud = rStud.Anchor;
				}
			}

			float fAccessoryCenter = a_rBay.transform.InverseTransformPoint( a_rSelectedAccessory.transform.position ).x;

			// Initial bounds keep half a column width in from x 0 and from the outline's local
			// width.
			float fLeft = fColumnHalfWidth;
			float fRight = a_rBay.Polygon.ComputeLocalWidth() - fColumnHalfWidth;

			List<SnapAnchor> rSnapAnchors = a_rContainingInterGirtsArea.Studs.Anchors;

			float fAccessorySurfaceDistance = 0.0f;
			// Ridge-pole accessories ask for forbidden-zone anchors with no surface distance.
			if ( !a_rSelectedAccessory.IsARidgePoleAccessory )
			{
				fAccessorySurfaceDistance = Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness;
			}

			List<SnapAnchor> rWallFrameZones = WallFrames.Instance.GetSurfaceForbiddenZones( a_rContainingInterGirtsArea.Surface ).GetHorizontalAnchors( a_rSelectedAccessory, a_rBay, fAccessorySurfaceDistance );
			rWallFrameZones.AddRange( rSnapAnchors );

			// An anchor wholly left of the centre raises the left bound to its Max, and one wholly
			// right of it lowers the right bound to its Min. An anchor spanning the centre limits
			// the handle to its own Min and Max.
			foreach ( SnapAnchor rSnapAnchor in rWallFrameZones )
			{
				if ( rSnapAnchor != rAccessorySnapAnchorIfStud )
				{
					UpdateBoundsInf( rSnapAnchor.Max, fAccessoryCenter, ref fLeft );
					UpdateBoundsInf( rSnapAnchor.Min, fAccessoryCenter, ref fLeft );
					UpdateBoundsSup( rSnapAnchor.Min, fAccessoryCenter, ref fRight );
					UpdateBoundsSup( rSnapAnchor.Max, fAccessoryCenter, ref fRight );
				}
			}

			// Limits are computed without accessory width. 
			// Restore it before computing constrained value,
			// and remove it after
			float fAccessoryLeftLimit, fAccessoryRightLimit;
			GetWidthBounds( a_rSelectedAccessory, a_rBay, out fAccessoryLeftLimit, out fAccessoryRightLimit );
			// The outline limits get the same offset, so after the final shift back they bound the
			// handle itself, with no gap. Example: outline right 4.0 becomes 4.05, the clamp gives
			// 4.05, and the shift back gives 4.0.
			fAccessoryLeftLimit += fAccessoryWidthOffset;
			fAccessoryRightLimit += fAccessoryWidthOffset;

			fLeft = Mathf.Max( fLeft, fAccessoryLeftLimit );
			fRight = Mathf.Min( fRight, fAccessoryRightLimit );

			a_fHandleAbscisse = Mathf.Clamp( a_fHandleAbscisse, fLeft, fRight );

			a_fHandleAbscisse -= fAccessoryWidthOffset;
		}

		return a_fHandleAbscisse;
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
	/// Tests the outline at the accessory's bottom and top edge heights and keeps the narrower
	/// span, so a sloping side limits whichever edge is tighter. The Begin and End calls bracket
	/// these queries with the object that Begin returns, and they must stay paired.
	/// </summary>
	private static void GetWidthBounds( Accessory a_rAccessory, BuildingSurfaceBay a_rBay, out float a_fLeft, out float a_fRight )
	{
		SurfaceMinusForbiddenUnderGutterSpace rSurfaceMinusForbiddenZone = ForbiddenSpaceUnderGutter.BeginConstraintOnSurfaceMinusForbiddenUnderGutterSpace( a_rBay, a_rAccessory.draggingController.surfaceDraggingInfos );

		float fHalfHeight = a_rAccessory.size.Height * 0.5f;
		Vector3 rLocalPos = a_rBay.transform.InverseTransformPoint( a_rAccessory.transform.position );

		gkPolygon2D rPolygon = a_rBay.Polygon.polygon2D;
		float fPolygonWidth = a_rBay.bayLength;

		float fHBottom = rLocalPos.y - fHalfHeight;
		float fLeftBottomLimit, fRightBottomLimit;
		GetWidthBounds( rPolygon, fHBottom, fPolygonWidth, out fLeftBottomLimit, out fRightBottomLimit );

		float fHTop = rLocalPos.y + fHalfHeight;
		float fLeftTopLimit, fRightTopLimit;
		GetWidthBounds( rPolygon, fHTop, fPolygonWidth, out fLeftTopLimit, out fRightTopLimit );

		a_fLeft = Mathf.Max( fLeftTopLimit, fLeftBottomLimit );
		a_fRight = Mathf.Min( fRightTopLimit, fRightBottomLimit );

		ForbiddenSpaceUnderGutter.EndConstraintOnSurfaceMinusForbiddenUnderGutterSpace( rSurfaceMinusForbiddenZone );
	}

	/// <summary>
	/// The x of the hit from the rightward ray starting at -0.1 gives the left limit. The x of the
	/// hit from the leftward ray starting at the bay length plus 0.1 gives the right limit.
	/// </summary>
	private static void GetWidthBounds( gkPolygon2D a_rPolygon2D, float a_fHeight, float a_fPolygonWidth, out float a_fLeft, out float a_fRight )
	{
		float fTolerance = 0.1f;

		Vector2 vIntersect;

		Ray rRightRay = new Ray( new Vector2( -fTolerance, a_fHeight ), Vector3.right );
		a_rPolygon2D.RaycastPerimeter( rRightRay, out vIntersect );
		a_fLeft = vIntersect.x;

		Ray rLeftRay = new Ray( new Vector2( a_fPolygonWidth + fTolerance, a_fHeight ), Vector3.left );
		a_rPolygon2D.RaycastPerimeter( rLeftRay, out vIntersect );
		a_fRight = vIntersect.x;
	}
}
