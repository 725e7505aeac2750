// Stand-in for the gk toolkit (not the toolkit itself): a 2D outline lying in the local XY plane of a transform (bounds, projection, plane raycast, convex containment seen from a camera, overlap).
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// polygon2D's vertices are (x, y, 0) points in polygonXYPlaneTransform's local space, so the
/// outline follows the transform's position, rotation and scale.
/// </summary>
[Serializable]
public class gkPolygon2DWithTransform
{
	public Transform polygonXYPlaneTransform;
	public gkPolygon2D polygon2D = new gkPolygon2D();

	// BOUNDS (in the plane's local units) ============================================
	/// <summary>Extent of the vertices along the local x axis.</summary>
	public float ComputeLocalWidth()
	{
		return polygon2D.ComputeWidth();
	}

	/// <summary>Extent of the vertices along the local y axis.</summary>
	public float ComputeLocalHeight()
	{
		return polygon2D.ComputeHeight();
	}

	/// <summary>(ComputeLocalWidth, ComputeLocalHeight).</summary>
	public Vector2 ComputeLocalSize()
	{
		return new Vector2(ComputeLocalWidth(), ComputeLocalHeight());
	}

	// PROJECTION ===================================================================
	/// <summary>
	/// Brings a position given in the plane transform's local space onto the polygon plane
	/// (local z = 0) along the camera's line of sight through it (from the camera's position for a
	/// perspective camera, along its forward for an orthographic one), so the result is seen at the
	/// same place on screen. Without a camera, or when that line runs parallel to the plane, the
	/// position is dropped straight onto the plane.
	/// </summary>
	public Vector3 ProjectLocalPositionIntoPolygonPlane(Vector3 a_f3LocalPosition, Camera a_rCamera)
	{
		Vector3 f3Projected = a_f3LocalPosition;
		f3Projected.z = 0.0f;

		if (a_rCamera != null)
		{
			// The line of sight, in local space (scale included).
			Vector3 f3LocalSight = a_f3LocalPosition - polygonXYPlaneTransform.InverseTransformPoint(a_rCamera.transform.position);
			if (Mathf.Abs(f3LocalSight.z) > 1e-9f)
			{
				f3Projected = a_f3LocalPosition - f3LocalSight * (a_f3LocalPosition.z / f3LocalSight.z);
				f3Projected.z = 0.0f;
			}
		}

		return f3Projected;
	}

	/// <summary>
	/// The world position seen from the camera onto the polygon plane, in the plane transform's
	/// local space (z = 0). See ProjectLocalPositionIntoPolygonPlane.
	/// </summary>
	public Vector3 ProjectIntoLocalSpace(Vector3 a_f3WorldPosition, Camera a_rCamera)
	{
		return ProjectLocalPositionIntoPolygonPlane(polygonXYPlaneTransform.InverseTransformPoint(a_f3WorldPosition), a_rCamera);
	}

	/// <summary>
	/// Intersects the ray with the whole polygon plane (not only the outline) and gives the world
	/// point. False when the ray runs parallel to the plane (the point is then the ray origin) or
	/// when the plane lies behind the ray origin (the point is then where the ray's line crosses
	/// the plane).
	/// </summary>
	public bool RaycastPolygonPlane(Ray a_oRay, out Vector3 a_f3WorldIntersection)
	{
		Vector3 f3PlanePoint = polygonXYPlaneTransform.position;
		Vector3 f3PlaneNormal = polygonXYPlaneTransform.TransformDirection(Vector3.forward);

		float fDenominator = Vector3.Dot(a_oRay.direction, f3PlaneNormal);
		if (Mathf.Abs(fDenominator) < 1e-9f)
		{
			a_f3WorldIntersection = a_oRay.origin;
			return false;
		}

		float fDistance = Vector3.Dot(f3PlanePoint - a_oRay.origin, f3PlaneNormal) / fDenominator;
		a_f3WorldIntersection = a_oRay.origin + a_oRay.direction * fDistance;
		return fDistance >= 0.0f;
	}

	// CONTAINMENT (outline taken as convex, edges included) ========================
	/// <summary>
	/// True when the world position, seen from the camera, falls inside the outline.
	/// </summary>
	public bool ContainsAsConvex(Vector3 a_f3WorldPosition, Camera a_rCamera)
	{
		Vector3 f3Local = ProjectIntoLocalSpace(a_f3WorldPosition, a_rCamera);
		return polygon2D.ContainsAsConvex(new Vector2(f3Local.x, f3Local.y));
	}

	/// <summary>
	/// True when every vertex of the other polygon, seen from the camera, falls inside this
	/// outline. False for a polygon without vertices.
	/// </summary>
	public bool ContainsAsConvex(gkPolygon2DWithTransform a_rPolygon, Camera a_rCamera)
	{
		List<Vector3> oWorldVertices = a_rPolygon.ComputeWorldVertices();
		if (oWorldVertices.Count == 0)
		{
			return false;
		}
		foreach (Vector3 f3WorldVertex in oWorldVertices)
		{
			if (ContainsAsConvex(f3WorldVertex, a_rCamera) == false)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True when at least one vertex of the other polygon, seen from the camera, falls inside this
	/// outline.
	/// </summary>
	public bool ContainsAtLeastAPointAsConvex(gkPolygon2DWithTransform a_rPolygon, Camera a_rCamera)
	{
		foreach (Vector3 f3WorldVertex in a_rPolygon.ComputeWorldVertices())
		{
			if (ContainsAsConvex(f3WorldVertex, a_rCamera) == true)
			{
				return true;
			}
		}
		return false;
	}

	// OVERLAP =====================================================================
	/// <summary>
	/// True when the two outlines, both taken as convex, share some area in this polygon's plane
	/// (the other one is dropped straight onto it). Outlines that only touch do not overlap.
	/// </summary>
	public bool Overlaps(gkPolygon2DWithTransform a_rPolygon)
	{
		List<Vector2> oOtherVertices = new List<Vector2>();
		foreach (Vector3 f3WorldVertex in a_rPolygon.ComputeWorldVertices())
		{
			Vector3 f3Local = polygonXYPlaneTransform.InverseTransformPoint(f3WorldVertex);
			oOtherVertices.Add(new Vector2(f3Local.x, f3Local.y));
		}
		return gkPolygon2D.OverlapAsConvex(polygon2D.Vertices, oOtherVertices);
	}

	// PRIVATE ======================================================================
	private List<Vector3> ComputeWorldVertices()
	{
		List<Vector3> oWorldVertices = new List<Vector3>(polygon2D.Vertices.Count);
		foreach (Vector2 f2Vertex in polygon2D.Vertices)
		{
			oWorldVertices.Add(polygonXYPlaneTransform.TransformPoint(new Vector3(f2Vertex.x, f2Vertex.y, 0.0f)));
		}
		return oWorldVertices;
	}
}
