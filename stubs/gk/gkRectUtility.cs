// Stand-in for the gk toolkit (not the toolkit itself): rectangle helpers (overlap test with a margin).
using UnityEngine;

public static class gkRectUtility
{
	/// <summary>
	/// True when the two rectangles overlap on both axes. The margin is added to the overlap
	/// test: with a negative margin the rectangles must overlap by more than its size on each axis
	/// to count (-0.05 lets them overlap by up to 0.05); with a positive one, rectangles up to that
	/// far apart count. With no margin, rectangles that only touch do not overlap.
	/// </summary>
	public static bool AreRectOverlapping(Rect a_oRectA, Rect a_oRectB, float a_fMargin = 0.0f)
	{
		bool bOverlapX = a_oRectA.xMin < a_oRectB.xMax + a_fMargin && a_oRectB.xMin < a_oRectA.xMax + a_fMargin;
		bool bOverlapY = a_oRectA.yMin < a_oRectB.yMax + a_fMargin && a_oRectB.yMin < a_oRectA.yMax + a_fMargin;
		return bOverlapX && bOverlapY;
	}
}
