// Stand-in for the gk toolkit (not the toolkit itself): 3D segment helpers (point to segment distance).
using UnityEngine;

public static class gkSegment3DUtility
{
	// A segment whose ends coincide counts as a point.
	public static float PointToSegmentDistance(Vector3 a_f3Point, Vector3 a_f3Begin, Vector3 a_f3End)
	{
		Vector3 f3Segment = a_f3End - a_f3Begin;
		float fSquaredLength = Vector3.Dot(f3Segment, f3Segment);
		if (fSquaredLength <= 0.0f)
			return (a_f3Point - a_f3Begin).magnitude;
		float fRatio = Mathf.Clamp(Vector3.Dot(a_f3Point - a_f3Begin, f3Segment) / fSquaredLength, 0.0f, 1.0f);
		return (a_f3Point - (a_f3Begin + f3Segment * fRatio)).magnitude;
	}
}
