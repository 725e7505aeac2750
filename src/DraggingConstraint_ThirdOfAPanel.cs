/*
 * Snaps the accessory's left edge to multiples of a third of a panel width while dragging on a
 * surface. On RoofLeft, the multiples are measured from the far end of the surface. The class also
 * exposes a position dimension with a third-of-a-panel step for the accessory. On RoofLeft it uses
 * an instance whose conversions mirror values across the building length.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_ThirdOfAPanel")]
public class DraggingConstraint_ThirdOfAPanel : MonoBehaviour
{
    public AccessoryDraggingController accessoryDraggingController;
    public SurfaceDraggingInfos surfaceDraggingConstraint;

    /// <summary>
    /// This is a separate instance per component, because its delegates read this component's
    /// accessory width. It is created in Awake, so PositionDimension returns null for RoofLeft
    /// before Awake runs.
    /// </summary>
    private AccessoryDimension m_oAccessoryThirdOfAPanelReversePositionDimension;

    //--------------------------------------------------------------------------------------------------

    private static AccessoryDimension mc_oAccessoryThirdOfAPanelPositionDimension = CreateAccessoryThirdOfAPanelPositionDimension();
    public AccessoryDimension PositionDimension
    {
        get
        {
            if (accessoryDraggingController.surfaceDraggingInfos.Surface.surface == ESurface.RoofLeft)
            {
                return m_oAccessoryThirdOfAPanelReversePositionDimension;
            }
            else
            {
                return mc_oAccessoryThirdOfAPanelPositionDimension;
            }
        }
    }

    public void UpdateConstraint()
    {
        _UpdateConstraint();
    }

    //--------------------------------------------------------------------------------------------------

    private void Awake()
    {
        m_oAccessoryThirdOfAPanelReversePositionDimension = CreateAccessoryThirdOfAPanelReversePositionDimension();
    }

    private void LateUpdate()
    {
        if (surfaceDraggingConstraint.IsDraggingOnSurface)
            _UpdateConstraint();
    }

    //--------------------------------------------------------------------------------------------------

    private void _UpdateConstraint()
    {
        BuildingSurface rSurface = surfaceDraggingConstraint.Surface;
        ConstrainPosition(rSurface);
    }

    private void ConstrainPosition(BuildingSurface a_rSurface)
    {
        bool bIsRoofLeft = a_rSurface.surface == ESurface.RoofLeft;
        float fLength = a_rSurface.Polygon.ComputeLocalWidth();
        BuildingSurfacePanels rPanels = a_rSurface.Panels;
        float fThirdOfAPanelWidth = rPanels.PanelWidth / 3.0f;
        Accessory rAccessory = accessoryDraggingController.Accessory;
        Vector3 oLocalPosition = rAccessory.transform.localPosition;
        float fHalfAccessoryWidth = rAccessory.size.Width * 0.5f;
        // The snap works on the left edge, not the centre. For example, x 4.6 with width 2 gives a
        // left edge of 3.6.
        float fLocalAbscisse = oLocalPosition.x - fHalfAccessoryWidth;

        //Case of roof left
        if (bIsRoofLeft)
            fLocalAbscisse = fLength - fLocalAbscisse;

        // Floor snaps down to the previous third. With panel width 3 a third is 1, so 3.6 gives
        // index 3 and position 3, and x becomes 4. No clamp is applied, so a left edge below 0
        // gives a negative index.
        int nIndex = Mathf.FloorToInt(fLocalAbscisse / fThirdOfAPanelWidth);
        fLocalAbscisse = nIndex * fThirdOfAPanelWidth;

        if (bIsRoofLeft)
            oLocalPosition.x = fLength - fLocalAbscisse;
        else
            oLocalPosition.x = fLocalAbscisse;

        oLocalPosition.x += fHalfAccessoryWidth;
        rAccessory.transform.localPosition = oLocalPosition;
    }

    private static AccessoryDimension CreateAccessoryThirdOfAPanelPositionDimension()
    {
        AccessoryDimension rAccessoryThirdOfAPanelPositionDimension = new AccessoryDimension();
        rAccessoryThirdOfAPanelPositionDimension.dimensionType = EAccessoryDimensionType.Range;
        rAccessoryThirdOfAPanelPositionDimension.rangeMin = 0.0f;
        rAccessoryThirdOfAPanelPositionDimension.RangeMax = float.PositiveInfinity;
        rAccessoryThirdOfAPanelPositionDimension.stepType = EAccessoryDimensionStepType.ThirdOfAPanel;
        return rAccessoryThirdOfAPanelPositionDimension;
    }

    private AccessoryDimension CreateAccessoryThirdOfAPanelReversePositionDimension()
    {
        AccessoryDimension rAccessoryThirdOfAPanelReversePositionDimension = CreateAccessoryThirdOfAPanelPositionDimension();
        rAccessoryThirdOfAPanelReversePositionDimension.worldToLocal = new AccessoryDimension.TransformToValueReferentialDelegate(WorldToLocal);
        rAccessoryThirdOfAPanelReversePositionDimension.localToWorld = new AccessoryDimension.TransformToValueReferentialDelegate(LocalToWorld);
        return rAccessoryThirdOfAPanelReversePositionDimension;
    }

    private float WorldToLocal(float a_fValue)
    {
        // WorldToLocal and LocalToWorld are the same map, and it is its own inverse. With length
        // 20 and width 2, the value 5 maps to 13, and 13 maps back to 5. It uses the building
        // length, not the surface polygon width.
        return BuildingShapeAndDimensions.Instance.Length - (a_fValue + accessoryDraggingController.Accessory.size.Width);
    }
    private float LocalToWorld(float a_fValue)
    {
        return BuildingShapeAndDimensions.Instance.Length - (a_fValue + accessoryDraggingController.Accessory.size.Width);
    }
}
