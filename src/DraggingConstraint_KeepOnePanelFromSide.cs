/*
 * Keeps an accessory at least one panel away from each end of a surface by clamping its x between
 * limits from GetLimits. While dragging on a surface, LateUpdate clamps the accessory's local x
 * with a margin of half its width, so both edges stay inside the limits. The public static methods
 * let other code clamp or test a value against the same limits with any margin.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_KeepOnePanelFromSide")]
public class DraggingConstraint_KeepOnePanelFromSide : MonoBehaviour
{
    public AccessoryDraggingController accessoryDraggingController;
    public SurfaceDraggingInfos surfaceDraggingConstraint;
    public gkDraggingMover draggingMover;

    //--------------------------------------------------------------------------------------------------

    public float ConstrainPosition(float a_fValue)
    {
        // This overload clamps a raw value with no margin. It returns the value unchanged when no
        // surface is set.
        BuildingSurface rSurface = surfaceDraggingConstraint.Surface;
        if (rSurface != null)
        {
            a_fValue = ConstrainPosition(a_fValue, rSurface, 0.0f);
        }

        return a_fValue;
    }

    public static float ConstrainPosition(float a_fHandleAbscisse, BuildingSurface a_rSurface, float a_fMargin = 0.0f)
    {
        float fMin;
        float fMax;
        GetLimits(a_rSurface, a_fMargin, out fMin, out fMax);

        float fValue = Mathf.Clamp(a_fHandleAbscisse, fMin, fMax);

        return fValue;
    }

    public static bool IsAtLeastOnePanelFromSide(float a_fPosition, BuildingSurface a_rSurface, float a_fMargin = 0.0f, float a_fEpsilon = 0.001f)
    {
        float fMin;
        float fMax;
        GetLimits(a_rSurface, a_fMargin, out fMin, out fMax);

        // The epsilon widens both limits, so a position a hair outside min or max after float
        // error still counts as inside.
        if (a_fPosition - fMin >= -a_fEpsilon && a_fPosition - fMax <= a_fEpsilon)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// The lower limit is one panel width. The upper limit is a whole number of panels, within the
    /// length minus one panel. For example, with length 10 and panel width 3, (10 - 3) / 3 = 2.333
    /// rounds down to 2, which gives min 3 and max 6.
    /// </summary>
    public static void GetLimits(BuildingSurface a_rSurface, float a_fMargin, out float a_fMin, out float a_fMax)
    {
        float fLength = a_rSurface.Polygon.ComputeLocalWidth();
        float fPanelWidth = BuildingShapeAndDimensions.Instance.GetPanelWidth(a_rSurface.surfaceType);
        a_fMin = fPanelWidth;
        a_fMax = ConstraintOnPanel(fLength - fPanelWidth, fPanelWidth) * fPanelWidth;

        //Case of roof left
        if (a_rSurface.surface == ESurface.RoofLeft)
        {
            // RoofLeft measures panels from the other end, so the range is mirrored: length 10
            // turns [3, 6] into [4, 7].
            float fTmp = a_fMin;
            a_fMin = fLength - a_fMax;
            a_fMax = fLength - fTmp;
        }

        // The margin is applied after mirroring, so it narrows the range equally on both sides.
        a_fMin += a_fMargin;
        a_fMax -= a_fMargin;
    }

    /// <summary>
    /// Runs only while dragging on a surface, so an accessory that is being placed is not clamped.
    /// </summary>
    private void LateUpdate()
    {
        //Do not update when dragger is inactive (accessory is being placed)
        if (!surfaceDraggingConstraint.IsDraggingOnSurface)
            return;

        UpdateConstraint();
    }

    private void UpdateConstraint()
    {
        BuildingSurface rSurface = surfaceDraggingConstraint.Surface;
        ConstrainPosition(rSurface);
    }

    private void ConstrainPosition(BuildingSurface a_rSurface)
    {
        Accessory rAccessory = accessoryDraggingController.Accessory;

        Vector3 oPos = rAccessory.transform.localPosition;
        float fHalfWidth = rAccessory.size.Width * 0.5f;
        oPos.x = ConstrainPosition(oPos.x, a_rSurface, fHalfWidth);
        rAccessory.transform.localPosition = oPos;
    }

    /// <summary>
    /// Rounds the panel quotient down, except when it lies within 0.1 below the next integer. For
    /// example, 2.95 panels gives 3 and 2.333 gives 2; an exact integer is returned as is. The
    /// tolerance is in panels, not in length units.
    /// </summary>
    private static float ConstraintOnPanel(float a_fLength, float a_fPanelWidth)
    {
        float fTolerance = 0.1f;
        float fPanelQuotient = a_fLength / a_fPanelWidth;
        float fLowerValue = Mathf.Floor(a_fLength / a_fPanelWidth);
        float fUpperValue = Mathf.Ceil(a_fLength / a_fPanelWidth);

        if (Mathf.Abs(fUpperValue - fPanelQuotient) < fTolerance)
        {
            return fUpperValue;
        }

        return fLowerValue;
    }
}
