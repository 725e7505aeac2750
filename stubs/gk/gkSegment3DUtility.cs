// Stand-in for the gk toolkit (not the toolkit itself): 3D segment helpers (point to segment distance).
using UnityEngine;

public static class gkSegment3DUtility
{
	/// <summary>
	/// Distance from the point to the closest point of the segment [a_f3Begin, a_f3End]. A segment
	/// whose ends coincide counts as a point.
	/// </summary>
	public static float PointToSegmentDistance(Vector3 a_f3Point, Vector3 a_f3Begin, Vector3 a_f3End)
	{
		Vector3 f3Segment = a_f3End - a_f3Begin;
		float fSquaredLength = Vector3.Dot(f3Segment, f3Segment);
		if (fSquaredLength <= 0.0f)
		{
			return (a_f3Point - a_f3Begin).magnitude;
		}

		float fRatio = Mathf.Clamp(Vector3.Dot(a_f3Point - a_f3Begin, f3Segment) / fSquaredLength, 0.0f, 1.0f);
		Vector3 f3Closest = a_f3Begin + f3Segment * fRatio;
		return (a_f3Point - f3Closest).magnitude;
	}
}
