/*
 * Snaps an accessory's bottom edge to a standard girt height, or to ground level when no girt
 * fits. It runs each LateUpdate while dragging on a surface and whenever the accessory's height
 * changes. Candidate heights are filtered by the lowest top edge of the surface under the
 * accessory's left and right borders. That filtered list is handed to SnapUtility.Snap.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_SnapBottomOnStandardGirt")]
public class DraggingConstraint_SnapBottomOnStandardGirt : AccessoryComponent
{
    public AccessoryDraggingController accessoryDraggingController;
    public SurfaceDraggingInfos surfaceDragger;

    //--------------------------------------------------------------------------------------------------

    public void UpdateConstraint()
    {
        _UpdateConstraint();
    }

    //--------------------------------------------------------------------------------------------------

    protected override void OnInitializeAccessoryComponent()
    {
        accessoryDraggingController.Accessory.size.onHeightChange += OnHeightChange;
    }

    private void OnDestroy()
    {
        accessoryDraggingController.Accessory.size.onHeightChange -= OnHeightChange;
    }

    private void LateUpdate()
    {
        //Do not update when dragger is inactive (accessory is being placed)
        if (!surfaceDragger.IsDraggingOnSurface)
            return;

        _UpdateConstraint();
    }

    private void OnHeightChange()
    {
        _UpdateConstraint();
    }

    private void _UpdateConstraint()
    {
        Accessory rAccessory = accessoryDraggingController.Accessory;
        Vector3 oPosition = rAccessory.transform.localPosition;
        float fAccessoryHeight = rAccessory.size.Height;
        float fHalfAccessoryHeight = fAccessoryHeight * 0.5f;

        // The snap works on the bottom edge, not the centre. For example, a centre y of 2 with
        // height 1 gives bottom 1.5, and a snapped bottom of 1 puts the centre back at 1.5.
        float fYValueToSnap = oPosition.y - fHalfAccessoryHeight;
        float fSnappedValue;
        // The position is written only when Snap reports success; otherwise the accessory stays
        // where it is.
        if(SnapBottom(fYValueToSnap, fAccessoryHeight, out fSnappedValue))
        {
            oPosition.y = fSnappedValue + fHalfAccessoryHeight;
            rAccessory.transform.localPosition = oPosition;
        }
    }

    /// <summary>
    /// Snaps a bottom edge, for an accessory of that height at its abscissa, to ground level or to
    /// a standard girt height.
    /// </summary>
    public bool SnapBottom(float a_fBottom, float a_fHeight, out float a_fSnappedBottom)
    {
        List<float> listStandardGirtsHeights = StandardGirtsHeights.Instance.GetStandardGirtsHeights(surfaceDragger.Surface.surfaceType);
        List<float> listPossibleHeights = new List<float>();

        // Ground level 0 is always the first candidate, so the list is never empty.
        listPossibleHeights.Add(0.0f);

        float fSurfaceHeight = ComputeMaximumPositionHeightAllowedBySurface();
        
        foreach (float fHeight in listStandardGirtsHeights)
        {
            float fFarestPointHeight = fHeight + a_fHeight;
            // A girt height is kept only if the accessory standing on it fits under the surface
            // top. For example, with heights [1, 2, 3], accessory height 1.5 and surface height 4,
            // only 1 and 2 pass, because 3 + 1.5 = 4.5 exceeds 4.
            if (fFarestPointHeight <= fSurfaceHeight)
            {
                listPossibleHeights.Add(fHeight);
            }
        }

        ESurfaceType eSurfaceType = surfaceDragger.Surface.surfaceType;
        int nHeightsCount = listPossibleHeights.Count;
        if (eSurfaceType == ESurfaceType.Roof)
        {
            // On roofs with more than two candidates, both ground and the highest fitting girt are
            // dropped. For example, [0, 1, 2] leaves [1]. With two or fewer candidates, all are
            // kept.
            if(nHeightsCount > 2)
            {
                listPossibleHeights.RemoveAt(nHeightsCount - 1);
                listPossibleHeights.RemoveAt(0);
            }
        }
        else
        {
            // On other surfaces, ground is dropped whenever at least one girt fits. For example,
            // [0, 1, 2] becomes [1, 2], and [0] alone stays, so the accessory then snaps to
            // ground.
            if (nHeightsCount > 1)
            {
                listPossibleHeights.RemoveAt(0);
            }
        }

        return SnapUtility.Snap(a_fBottom, float.PositiveInfinity, listPossibleHeights, out a_fSnappedBottom, ESnapMode.BiDirectionnal, 0.01f);
    }

    //--------------------------------------------------------------------------------------------------

    private float ComputeMaximumPositionHeightAllowedBySurface()
    {
        // Returns the lower of the surface heights at the accessory's two side borders, so a
        // sloped top edge limits the accessory by its lower side.
        Accessory rAccessory = accessoryDraggingController.Accessory; 
        Vector2 oAccessoryLocalPosition = (Vector2)surfaceDragger.Surface.transform.InverseTransformPoint(rAccessory.transform.position);
        float fHalfAccessoryWidth = rAccessory.size.Width * 0.5f;
        gkPolygon2D rPolygon = surfaceDragger.Surface.Polygon.polygon2D;
        // The polygon's heights are shifted by the Origin's local y, so the result is measured
        // from the Origin rather than from the polygon's zero.
        float fOriginHeight = surfaceDragger.Surface.Origin.transform.localPosition.y;
        float fAccessoryLeftBordHeight = ComputeSurfaceHeight(oAccessoryLocalPosition.x - fHalfAccessoryWidth, rPolygon, fOriginHeight);
        float fAccessoryRightBordHeight = ComputeSurfaceHeight(oAccessoryLocalPosition.x + fHalfAccessoryWidth, rPolygon, fOriginHeight);
        return Mathf.Min(fAccessoryLeftBordHeight, fAccessoryRightBordHeight);
    }

    private float ComputeSurfaceHeight(float a_fAbscisse, gkPolygon2D a_rPolygon, float a_fHeightOffset)
    {
        // A ray from (abscissa, 0) straight up hits the polygon perimeter at the surface's top
        // edge above that abscissa. The boolean result of RaycastPerimeter is not checked.
        Ray cRay = new Ray(new Vector3(a_fAbscisse, 0.0f, 0.0f), Vector3.up);
        Vector2 vIntersection;
        a_rPolygon.RaycastPerimeter(cRay, out vIntersection, float.PositiveInfinity);
        return vIntersection.y - a_fHeightOffset;
    }
}
