// Stand-in for the gk toolkit (not the toolkit itself): rectangle helpers (overlap test with a margin).
using UnityEngine;

public static class gkRectUtility
{
	// Overlap on both axes, the margin added to the test: -0.05 lets rectangles overlap by up to 0.05;
	// with no margin, rectangles that only touch do not overlap.
	public static bool AreRectOverlapping(Rect a_oRectA, Rect a_oRectB, float a_fMargin = 0.0f)
	{
		return a_oRectA.xMin < a_oRectB.xMax + a_fMargin && a_oRectB.xMin < a_oRectA.xMax + a_fMargin
			&& a_oRectA.yMin < a_oRectB.yMax + a_fMargin && a_oRectB.yMin < a_oRectA.yMax + a_fMargin;
	}
}
