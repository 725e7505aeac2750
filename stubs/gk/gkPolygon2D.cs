// Stand-in for the gk toolkit (not the toolkit itself): a closed 2D outline (vertex list, bounds, outline raycast, convex tests).
using System;
using System.Collections.Generic;

using UnityEngine;

// Each vertex is joined to the next, and the last to the first.
[Serializable]
public class gkPolygon2D
{
	// Hits closer than this to the ray origin only count when nothing lies further on.
	private const float mc_fRayOriginEpsilon = 1e-5f;
	// Distance to an edge's line under which a point counts as lying on it.
	private const float mc_fEdgeEpsilon = 1e-5f;

	[SerializeField]
	private List<Vector2> m_oVertices = new List<Vector2>();

	// The polygon's own list: changing it changes the polygon.
	public List<Vector2> Vertices { get { return m_oVertices; } }

	public float ComputeHeight()
	{
		Vector2 f2Min, f2Max;
		return ComputeBounds(out f2Min, out f2Max) ? f2Max.y - f2Min.y : 0.0f;
	}

	// The first point of the outline met by the ray (x and y; z ignored) within a_fMaxDistance. A ray
	// starting on the outline leaves from it: the edge under its origin only counts when no other edge
	// lies further on. Edges parallel to the ray are skipped. Without a hit: false, and the ray origin.
	public bool RaycastPerimeter(Ray a_oRay, out Vector2 a_f2Intersection, float a_fMaxDistance = float.PositiveInfinity)
	{
		Vector2 f2Origin = new Vector2(a_oRay.origin.x, a_oRay.origin.y);
		Vector2 f2Direction = new Vector2(a_oRay.direction.x, a_oRay.direction.y);
		a_f2Intersection = f2Origin;

		int iCount = m_oVertices.Count;
		if (iCount < 2 || (f2Direction.x == 0.0f && f2Direction.y == 0.0f))
			return false;

		float fBestDistance = float.PositiveInfinity;
		float fOriginHitDistance = float.PositiveInfinity;
		for (int i = 0; i < iCount; ++i)
		{
			Vector2 f2A = m_oVertices[i];
			Vector2 f2Edge = m_oVertices[(i + 1) % iCount] - f2A;
			float fDenominator = Cross(f2Direction, f2Edge);
			if (Mathf.Abs(fDenominator) < 1e-12f)
				continue;

			// origin + direction * t = A + edge * s
			Vector2 f2ToEdge = f2A - f2Origin;
			float fT = Cross(f2ToEdge, f2Edge) / fDenominator;
			float fS = Cross(f2ToEdge, f2Direction) / fDenominator;
			if (fS < -1e-6f || fS > 1.0f + 1e-6f || fT > a_fMaxDistance)
				continue;

			if (fT > mc_fRayOriginEpsilon)
			{
				if (fT < fBestDistance)
					fBestDistance = fT;
			}
			else if (fT >= -mc_fRayOriginEpsilon)
				fOriginHitDistance = Mathf.Max(fT, 0.0f);
		}

		if (float.IsPositiveInfinity(fBestDistance))
			fBestDistance = fOriginHitDistance;
		if (float.IsPositiveInfinity(fBestDistance))
			return false;
		a_f2Intersection = f2Origin + f2Direction * fBestDistance;
		return true;
	}

	internal float ComputeWidth()
	{
		Vector2 f2Min, f2Max;
		return ComputeBounds(out f2Min, out f2Max) ? f2Max.x - f2Min.x : 0.0f;
	}

	internal bool ComputeBounds(out Vector2 a_f2Min, out Vector2 a_f2Max)
	{
		a_f2Min = Vector2.zero;
		a_f2Max = Vector2.zero;
		if (m_oVertices.Count == 0)
			return false;
		a_f2Min = m_oVertices[0];
		a_f2Max = m_oVertices[0];
		foreach (Vector2 f2Vertex in m_oVertices)
		{
			a_f2Min = new Vector2(Mathf.Min(a_f2Min.x, f2Vertex.x), Mathf.Min(a_f2Min.y, f2Vertex.y));
			a_f2Max = new Vector2(Mathf.Max(a_f2Max.x, f2Vertex.x), Mathf.Max(a_f2Max.y, f2Vertex.y));
		}
		return true;
	}

	// The point in the outline taken as convex, either winding, edges included.
	internal bool ContainsAsConvex(Vector2 a_f2Point)
	{
		int iCount = m_oVertices.Count;
		if (iCount < 3)
			return false;

		bool bHasLeft = false, bHasRight = false, bHasEdge = false;
		for (int i = 0; i < iCount; ++i)
		{
			Vector2 f2A = m_oVertices[i];
			Vector2 f2Edge = m_oVertices[(i + 1) % iCount] - f2A;
			float fLength = f2Edge.magnitude;
			if (fLength <= 0.0f)
				continue;
			bHasEdge = true;

			// Signed distance of the point to the edge's line.
			float fSide = Cross(f2Edge, a_f2Point - f2A) / fLength;
			if (fSide > mc_fEdgeEpsilon)
				bHasLeft = true;
			else if (fSide < -mc_fEdgeEpsilon)
				bHasRight = true;
			if (bHasLeft && bHasRight)
				return false;
		}
		return bHasEdge;
	}

	// Separating axis test of two outlines taken as convex; outlines that only touch do not overlap.
	internal static bool OverlapAsConvex(List<Vector2> a_rOutlineA, List<Vector2> a_rOutlineB)
	{
		return a_rOutlineA.Count != 0 && a_rOutlineB.Count != 0
			&& !HasSeparatingAxis(a_rOutlineA, a_rOutlineA, a_rOutlineB) && !HasSeparatingAxis(a_rOutlineB, a_rOutlineA, a_rOutlineB);
	}

	private static bool HasSeparatingAxis(List<Vector2> a_rAxesOutline, List<Vector2> a_rOutlineA, List<Vector2> a_rOutlineB)
	{
		int iCount = a_rAxesOutline.Count;
		for (int i = 0; i < iCount; ++i)
		{
			Vector2 f2Edge = a_rAxesOutline[(i + 1) % iCount] - a_rAxesOutline[i];
			float fLength = f2Edge.magnitude;
			if (fLength <= 0.0f)
				continue;
			Vector2 f2Axis = new Vector2(-f2Edge.y / fLength, f2Edge.x / fLength);

			float fMinA, fMaxA, fMinB, fMaxB;
			ProjectOnAxis(a_rOutlineA, f2Axis, out fMinA, out fMaxA);
			ProjectOnAxis(a_rOutlineB, f2Axis, out fMinB, out fMaxB);
			if (fMaxA <= fMinB + mc_fEdgeEpsilon || fMaxB <= fMinA + mc_fEdgeEpsilon)
				return true;
		}
		return false;
	}

	private static void ProjectOnAxis(List<Vector2> a_rOutline, Vector2 a_f2Axis, out float a_fMin, out float a_fMax)
	{
		a_fMin = float.PositiveInfinity;
		a_fMax = float.NegativeInfinity;
		foreach (Vector2 f2Vertex in a_rOutline)
		{
			float fValue = f2Vertex.x * a_f2Axis.x + f2Vertex.y * a_f2Axis.y;
			a_fMin = Mathf.Min(a_fMin, fValue);
			a_fMax = Mathf.Max(a_fMax, fValue);
		}
	}

	private static float Cross(Vector2 a_f2A, Vector2 a_f2B)
	{
		return a_f2A.x * a_f2B.y - a_f2A.y * a_f2B.x;
	}
}
