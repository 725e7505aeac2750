/*
 * Finds the bay of the current surface under the dragged object. On each update it projects the
 * object's position, along the dragging camera, into each bay's local space in list order. It
 * keeps the first bay whose range from 0 to bayLength contains the projected x.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingInfos/BayDraggingInfos")]
public class BayDraggingInfos : DraggingInfos
{
    private BuildingSurfaceBay m_rBay;

    //--------------------------------------------------------------------------------------------------

    public BuildingSurfaceBay Bay { get { return m_rBay; } }

    //--------------------------------------------------------------------------------------------------

    protected override void OnUpdateInfos(bool a_bForced)
    {
        BuildingSurface rSurface = surfaceDragger.Surface;

        foreach (BuildingSurfaceBay rBay in rSurface.Bays.BayList)
        {
            Vector3 vProjectionInBayReferential = rBay.Polygon.ProjectIntoLocalSpace(transform.position, surfaceDragger.draggingMover.DraggingMovementCamera);
            float fProjectedAbscissa = vProjectionInBayReferential.x;

            if (gkSegment1DUtility.SegmentContainsPoint_MinMax(0.0f, rBay.bayLength, fProjectedAbscissa))
            {
                // If no bay contains the abscissa, nothing is assigned. Bay then keeps the bay
                // from an earlier update, or null if none has matched yet.
                m_rBay = rBay;
                break;
            }
        }
    }
}
