/*
 * Keeps a vertical size handle that is being dragged within one inter-girt area of a bay, and
 * gives callers the same constrained values through the static Compute methods. Every path ends in
 * the static ConstrainPosition, which works in bay-local y. It bounds the value by the girts (or
 * by the area's Bottom and Top when a girt is missing), by the bay outline above the accessory and
 * by the forbidden zones. It then snaps the value onto a girt edge when it is close enough, and
 * clamps it.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu( "PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/Handle/HandleDraggingConstraint_SnapOnGirt" )]
public class HandleDraggingConstraint_SnapOnGirt : HandleDraggingConstraint
{
	/// <summary>
	/// Both edges are constrained around the unchanged centre, and the smaller half is kept so the
	/// result stays centred. Example: centre 2 and wanted size 2 give edges 1 and 3. If the top is
	/// limited to 2.6, the halves are 1 and 0.6, so the size is 1.2.
	/// </summary>
	public static float ComputeConstrainedSize( float a_fWantedSize, Accessory a_rSelectedAccessory, BuildingSurfaceBay a_rBay, InterGirtsArea a_rInterGirtsArea )
	{
		float fRes;

		float fHalfWantedSize = a_fWantedSize * 0.5f;

		float fSelectedAccessoryPositionY = a_rBay.transform.InverseTransformPoint( a_rSelectedAccessory.transform.position ).y;
		float fNewPositionMin = fSelectedAccessoryPositionY - fHalfWantedSize;
		float fNewPositionMax = fSelectedAccessoryPositionY + fHalfWantedSize;

		float fConstrainedBottom = ConstrainPosition( fNewPositionMin, a_rSelectedAccessory, a_rBay, a_rInterGirtsArea );
		float fConstrainedTop = ConstrainPosition( fNewPositionMax, a_rSelectedAccessory, a_rBay, a_rInterGirtsArea );

		float fHalfLimitedSize = Mathf.Min( fSelectedAccessoryPositionY - fConstrainedBottom, fConstrainedTop - fSelectedAccessoryPositionY );

		fRes = fHalfLimitedSize * 2.0f;

		return fRes;
	}

	public static float ComputeConstrainedPositionMin( float a_fWantedBottom, Accessory a_rSelectedAccessory, BuildingSurfaceBay a_rBay, InterGirtsArea a_rInterGirtsArea )
	{
		float fBottomWithConstraints = ConstrainPosition( a_fWantedBottom, a_rSelectedAccessory, a_rBay, a_rInterGirtsArea );

		return fBottomWithConstraints;
	}

	/// <summary>
	/// The value is constrained as a top edge, then the height is subtracted to give the matching
	/// bottom position. Example: wanted top 4, clamped to 3.5, with height 1, gives 2.5.
	/// </summary>
	public static float ComputeConstrainedPositionMax( float a_fWantedTop, Accessory a_rSelectedAccessory, BuildingSurfaceBay a_rBay, InterGirtsArea a_rInterGirtsArea )
	{
		float fSelectedAccessoryHeight = a_rSelectedAccessory.size.Height;
		float fTopWithConstraints = ConstrainPosition( a_fWantedTop, a_rSelectedAccessory, a_rBay, a_rInterGirtsArea );

		return fTopWithConstraints - fSelectedAccessoryHeight;
	}

	/// <summary>
	/// Unity calls LateUpdate after all Update calls of the frame. Only vertical handles are
	/// corrected here.
	/// </summary>
	void LateUpdate()
	{
		if ( DraggingHandle.IsDragging && SizeHandle.IsVertical )
		{
			ConstrainPosition( Bay, InterGirtsArea );
		}
	}

	/// <summary>
	/// Only y is rewritten; the bay-local x and z of the dragged transform are kept.
	/// </summary>
	private void ConstrainPosition( BuildingSurfaceBay a_rBay, InterGirtsArea a_rContainingInterGirtsArea )
	{
		Transform rCurrentTransform = DraggedTransform;
		Vector3 vLocalPosition = a_rBay.transform.InverseTransformPoint( rCurrentTransform.position );
		vLocalPosition.y = ConstrainPosition( vLocalPosition.y, SelectedAccessory, a_rBay, a_rContainingInterGirtsArea );
		rCurrentTransform.position = a_rBay.transform.TransformPoint( vLocalPosition );
	}

	/// <summary>
	/// A null area returns the value unchanged. Only the girt edges become snap targets; forbidden
	/// zones only narrow the bounds.
	/// </summary>
	private static float ConstrainPosition( float a_fHandleHeight, Accessory a_rAccessory, BuildingSurfaceBay a_rBay, InterGirtsArea a_rContainingInterGirtsArea )
	{
		if ( a_rContainingInterGirtsArea != null )
		{
			List<float> rZonesLimits = new List<float>();
			float fGirtsMinLimit;
			{
				Girt rBottomGirt = a_rContainingInterGirtsArea.BottomGirt;
				if ( rBottomGirt != null )
				{
					fGirtsMinLimit = rBottomGirt.Anchor.Max;
					rZonesLimits.Add( fGirtsMinLimit );
				}
				else
				{
					fGirtsMinLimit = a_rContainingInterGirtsArea.Bottom;
				}
			}
			float fGirtsMaxLimit;
			{
				Girt rTopGirt = a_rContainingInterGirtsArea.TopGirt;
				if ( rTopGirt != null )
				{
					fGirtsMaxLimit = rTopGirt.Anchor.Min;
					rZonesLimits.Add( fGirtsMaxLimit );
				}
				else
				{
					fGirtsMaxLimit = a_rContainingInterGirtsArea.Top;
				}
			}

			// The top limit can never exceed the lower outline height above the accessory's two
			// side edges.
			fGirtsMaxLimit = Mathf.Min( fGirtsMaxLimit, GetMaxHeight( a_rAccessory, a_rBay ) );

			List<float> rZones = WallFrames.Instance.GetSurfaceForbiddenZones( a_rContainingInterGirtsArea.Surface ).GetVerticalValues( a_rAccessory, fGirtsMinLimit, fGirtsMaxLimit );

			float fAccessoryCenter = a_rAccessory.transform.localPosition.y;

			// A zone value at or below the accessory's local y raises the lower bound, and one at
			// or above it lowers the upper bound.
			foreach ( float fZone in rZones )
			{
				UpdateBoundsInf( fZone, fAccessoryCenter, ref fGirtsMinLimit );
				UpdateBoundsSup( fZone, fAccessoryCenter, ref fGirtsMaxLimit );
			}

			float fSnap = a_rAccessory.draggingController.girtDraggingInfos.GirtAttachementDistance;
			float fSnappedValue = a_fHandleHeight;
			// The snap runs before the clamp, so a snapped value outside the bounds is still
			// pulled back inside them.
			if ( SnapUtility.Snap( a_fHandleHeight, fSnap, rZonesLimits, out fSnappedValue, ESnapMode.BiDirectionnal, 0.01f ) )
			{
				a_fHandleHeight = fSnappedValue;
			}
			a_fHandleHeight = Mathf.Clamp( a_fHandleHeight, fGirtsMinLimit, fGirtsMaxLimit );
		}

		return a_fHandleHeight;
	}

	/// <summary>
	/// Only values not above the reference can raise the bound. Example: bound 0 and reference 2
	/// give 1.5 for a value of 1.5, while a value of 2.5 is ignored.
	/// </summary>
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
	/// Samples the outline straight above both side edges of the accessory and keeps the lower hit.
	/// Example: hits at 3.0 and 2.8 give 2.8, less ForbiddenHeightUnderGutter when that space is
	/// forbidden.
	/// </summary>
	private static float GetMaxHeight( Accessory a_rAccessory, BuildingSurfaceBay a_rBay )
	{
		float fHeight = 0.0f;

		float fHalfWidth = a_rAccessory.size.Width * 0.5f;
		Vector3 rLocalPos = a_rBay.transform.InverseTransformPoint( a_rAccessory.transform.position );

		gkPolygon2D rPolygon = a_rBay.Polygon.polygon2D;

		float fRight = rLocalPos.x + fHalfWidth;
		float fRightHeight = GetHeight( rPolygon, fRight );

		float fLeft = rLocalPos.x - fHalfWidth;
		float fLeftHeight = GetHeight( rPolygon, fLeft );

		fHeight = Mathf.Min( fRightHeight, fLeftHeight );

		if ( ForbiddenSpaceUnderGutter.IsSpaceUnderGutterForbidden( a_rAccessory.draggingController.surfaceDraggingInfos ) )
		{
			fHeight -= ForbiddenSpaceUnderGutter.ForbiddenHeightUnderGutter;
		}

		return fHeight;
	}

	private static float GetHeight( gkPolygon2D a_rPolygon2D, float a_fAbscisse )
	{
		Vector2 vIntersect;

		// The ray starts just above y 0 and points up; the y of its perimeter hit is returned.
		Ray rRay = new Ray( new Vector2( a_fAbscisse, 0.1f ), Vector3.up );

		a_rPolygon2D.RaycastPerimeter( rRay, out vIntersect );

		return vIntersect.y;
	}
}
