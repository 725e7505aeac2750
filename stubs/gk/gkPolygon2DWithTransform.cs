// Stand-in for the gk toolkit (not the toolkit itself): a 2D outline lying in the local XY plane of a transform (bounds, projection, plane raycast, convex containment seen from a camera, overlap).
using System;
using System.Collections.Generic;

using UnityEngine;

// polygon2D's vertices are (x, y, 0) points in polygonXYPlaneTransform's local space.
[Serializable]
public class gkPolygon2DWithTransform
{
	public Transform polygonXYPlaneTransform;
	public gkPolygon2D polygon2D = new gkPolygon2D();

	// Bounds, in the plane's local units.
	public float ComputeLocalWidth() { return polygon2D.ComputeWidth(); }
	public float ComputeLocalHeight() { return polygon2D.ComputeHeight(); }
	public Vector2 ComputeLocalSize() { return new Vector2(ComputeLocalWidth(), ComputeLocalHeight()); }

	// Brings a local position onto the plane (z = 0) along the line from the camera through it, so it is
	// seen at the same place on screen. Without a camera, or with that line parallel to the plane, the
	// position is dropped straight onto the plane.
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

	// The world position seen from the camera onto the plane, in local space (z = 0).
	public Vector3 ProjectIntoLocalSpace(Vector3 a_f3WorldPosition, Camera a_rCamera)
	{
		return ProjectLocalPositionIntoPolygonPlane(polygonXYPlaneTransform.InverseTransformPoint(a_f3WorldPosition), a_rCamera);
	}

	// The world point where the ray meets the whole plane. False when the ray runs parallel to it (the
	// point is then the ray origin) or when the plane lies behind the origin.
	public bool RaycastPolygonPlane(Ray a_oRay, out Vector3 a_f3WorldIntersection)
	{
		Vector3 f3PlaneNormal = polygonXYPlaneTransform.TransformDirection(Vector3.forward);
		float fDenominator = Vector3.Dot(a_oRay.direction, f3PlaneNormal);
		if (Mathf.Abs(fDenominator) < 1e-9f)
		{
			a_f3WorldIntersection = a_oRay.origin;
			return false;
		}
		float fDistance = Vector3.Dot(polygonXYPlaneTransform.position - a_oRay.origin, f3PlaneNormal) / fDenominator;
		a_f3WorldIntersection = a_oRay.origin + a_oRay.direction * fDistance;
		return fDistance >= 0.0f;
	}

	// Containment, seen from the camera, in the outline taken as convex (edges included).
	public bool ContainsAsConvex(Vector3 a_f3WorldPosition, Camera a_rCamera)
	{
		Vector3 f3Local = ProjectIntoLocalSpace(a_f3WorldPosition, a_rCamera);
		return polygon2D.ContainsAsConvex(new Vector2(f3Local.x, f3Local.y));
	}

	// Every vertex of the other polygon inside (false without vertices).
	public bool ContainsAsConvex(gkPolygon2DWithTransform a_rPolygon, Camera a_rCamera)
	{
		List<Vector3> oWorldVertices = a_rPolygon.ComputeWorldVertices();
		return oWorldVertices.Count != 0 && oWorldVertices.TrueForAll(f3Vertex => ContainsAsConvex(f3Vertex, a_rCamera));
	}

	public bool ContainsAtLeastAPointAsConvex(gkPolygon2DWithTransform a_rPolygon, Camera a_rCamera)
	{
		return a_rPolygon.ComputeWorldVertices().Exists(f3Vertex => ContainsAsConvex(f3Vertex, a_rCamera));
	}

	// Both outlines taken as convex share some area in this plane (the other one dropped straight onto
	// it); outlines that only touch do not overlap.
	public bool Overlaps(gkPolygon2DWithTransform a_rPolygon)
	{
		List<Vector2> oOtherVertices = a_rPolygon.ComputeWorldVertices().ConvertAll(f3Vertex => (Vector2)polygonXYPlaneTransform.InverseTransformPoint(f3Vertex));
		return gkPolygon2D.OverlapAsConvex(polygon2D.Vertices, oOtherVertices);
	}

	private List<Vector3> ComputeWorldVertices()
	{
		return polygon2D.Vertices.ConvertAll(f2Vertex => polygonXYPlaneTransform.TransformPoint(new Vector3(f2Vertex.x, f2Vertex.y, 0.0f)));
	}
}
