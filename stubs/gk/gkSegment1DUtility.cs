// Stand-in for the gk toolkit (not the toolkit itself): 1D segment helpers (conversions, containment, intersection, clamping).
using UnityEngine;

// Segments given by their ends (min, max) or by centre and size; ends are inclusive.
public static class gkSegment1DUtility
{
	public static void SegmentCenterToMinMax(float a_fCenter, float a_fSize, out float a_fMin, out float a_fMax)
	{
		float fHalfSize = a_fSize * 0.5f;
		a_fMin = a_fCenter - fHalfSize;
		a_fMax = a_fCenter + fHalfSize;
	}

	public static bool SegmentContainsPoint_MinMax(float a_fMin, float a_fMax, float a_fPoint)
	{
		return a_fPoint >= a_fMin && a_fPoint <= a_fMax;
	}

	// The tolerance lets the contained segment stick out by that much at either end.
	public static bool SegmentContainsSegment_MinMax(float a_fMin, float a_fMax, float a_fContainedMin, float a_fContainedMax, float a_fTolerance = 0.0f)
	{
		return a_fContainedMin >= a_fMin - a_fTolerance && a_fContainedMax <= a_fMax + a_fTolerance;
	}

	// Touching ends count; the tolerance lets segments that far apart still intersect.
	public static bool SegmentIntersectsSegment_MinMax(float a_fMinA, float a_fMaxA, float a_fMinB, float a_fMaxB, float a_fTolerance = 0.0f)
	{
		return a_fMinA <= a_fMaxB + a_fTolerance && a_fMinB <= a_fMaxA + a_fTolerance;
	}

	// Clips the segment to the container (container 0 to 4: 2.5 to 4.5 becomes 2.5 to 4); one wholly
	// outside collapses to size 0 at the nearest container end.
	public static void ClampSegmentInSegment_Center(float a_fCenter, float a_fSize, float a_fContainerCenter, float a_fContainerSize, out float a_fClampedCenter, out float a_fClampedSize)
	{
		float fMin, fMax, fContainerMin, fContainerMax;
		SegmentCenterToMinMax(a_fCenter, a_fSize, out fMin, out fMax);
		SegmentCenterToMinMax(a_fContainerCenter, a_fContainerSize, out fContainerMin, out fContainerMax);
		float fClampedMin = Mathf.Clamp(fMin, fContainerMin, fContainerMax);
		float fClampedMax = Mathf.Clamp(fMax, fContainerMin, fContainerMax);
		a_fClampedCenter = (fClampedMin + fClampedMax) * 0.5f;
		a_fClampedSize = fClampedMax - fClampedMin;
	}
}
