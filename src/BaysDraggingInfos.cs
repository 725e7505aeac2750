/*
 * Collects every bay of the current surface that overlaps the accessory's forbidden zone along the
 * surface's x axis. The zone is the accessory's width plus a padding on each side, centred on the
 * accessory's abscissa in the surface Origin's space. Each bay spans from its local x to that x
 * plus bayLength. Every bay whose span intersects the zone is listed, in BayList order.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingInfos/BaysDraggingInfos")]
public class BaysDraggingInfos : DraggingInfos
{
    private List<BuildingSurfaceBay> m_oBays = new List<BuildingSurfaceBay>();

    //--------------------------------------------------------------------------------------------------

    public List<BuildingSurfaceBay> Bays { get { return m_oBays; } }

    //--------------------------------------------------------------------------------------------------

    protected override void OnUpdateInfos(bool a_bForced)
    {
        Accessory rAccessory = accessoryDraggingController.Accessory;
        BuildingSurface rSurface = surfaceDragger.Surface;
        float fPlacementForbiddenZonePadding = Parameters_ForbiddenZone.Instance.AccessoryForbiddenZoneThickness;

        float fAccessoryAbscissa = rSurface.Origin.transform.InverseTransformPoint(rAccessory.transform.position).x;
        // For example, with width 2 and padding 0.5 the half width is 1.5. An abscissa of 4 gives
        // the zone [2.5, 5.5], which overlaps a bay at x 5 with length 3.
        float fAccessoryForbiddenZoneHalfWidth = rAccessory.size.Width * 0.5f + fPlacementForbiddenZonePadding;

        float fMinProjectedAbscissa = fAccessoryAbscissa - fAccessoryForbiddenZoneHalfWidth;
        float fMaxProjectedAbscissa = fAccessoryAbscissa + fAccessoryForbiddenZoneHalfWidth;

        // Bays returns this same list instance, so callers that keep a reference see it emptied
        // and refilled on each update.
        m_oBays.Clear();

        foreach (BuildingSurfaceBay rBay in rSurface.Bays.BayList)
        {
            float fBayAbscissa = rBay.transform.localPosition.x;
            float fBayEndAbscissa = fBayAbscissa + rBay.bayLength;
            if(gkSegment1DUtility.SegmentIntersectsSegment_MinMax(fMinProjectedAbscissa, fMaxProjectedAbscissa, fBayAbscissa, fBayEndAbscissa))
            {
                m_oBays.Add(rBay);
            }
        }
    }
}
