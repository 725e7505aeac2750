/*
 * Keeps an accessory's width and height paired by index in its parameter value lists, so a change
 * to one picks the matching other. The size events are subscribed when the accessory component
 * initializes and unsubscribed on destroy. Pairing happens only while the accessory is on a
 * surface.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingConstraint/DraggingConstraint_LinkDimensionList")]
public class DraggingConstraint_LinkDimensionList : AccessoryComponent
{
    public AccessoryDraggingController accessoryDraggingController;
    public SurfaceDraggingInfos surfaceDraggingInfos;

    private AccessorySize m_rAccessorySize;
    private AccessoryParameters m_rAccessoryParameters;

    //--------------------------------------------------------------------------------------------------

    protected override void OnInitializeAccessoryComponent()
    {
        m_rAccessorySize = accessoryDraggingController.Accessory.size;
        m_rAccessoryParameters = accessoryDraggingController.Accessory.accessoryParameters.AccessoryParameters;

        // These handlers are removed in OnDestroy against the same cached size object, so
        // m_rAccessorySize must not be replaced in between.
        m_rAccessorySize.onWidthChange += OnWidthChange;
        m_rAccessorySize.onHeightChange += OnHeightChange;
    }

    private void OnDestroy()
    {
        m_rAccessorySize.onWidthChange -= OnWidthChange;
        m_rAccessorySize.onHeightChange -= OnHeightChange;
    }

    //--------------------------------------------------------------------------------------------------

    private void OnWidthChange()
    {
        if(surfaceDraggingInfos.IsOnSurface)
            AccordHeightToWidth();
    }

    private void OnHeightChange()
    {
        if (surfaceDraggingInfos.IsOnSurface)
            AccordWidthToHeight();
    }

    //--------------------------------------------------------------------------------------------------

    private void AccordHeightToWidth()
    {
        // Index i of the width list pairs with index i of the height list, so the height list must
        // be at least as long as the width list. The match uses exact float equality. If no entry
        // matches, nothing changes; if several match, the last one wins, because the loop does not
        // stop.
        List<float> listWidth = m_rAccessoryParameters.width.valuesList;
        for (int i = 0; i < listWidth.Count; ++i)
        {
            if (listWidth[i] == m_rAccessorySize.Width)
            {
                List<float> listHeight = m_rAccessoryParameters.height.valuesList;
                m_rAccessorySize.Height = listHeight[i];
            }
        }
    }

    private void AccordWidthToHeight()
    {
        // Mirror of AccordHeightToWidth: a height at index i selects the width at index i, and the
        // same rules on equality, no match and several matches apply.
        List<float> listHeight = m_rAccessoryParameters.height.valuesList;
        for (int i = 0; i < listHeight.Count; ++i)
        {
            if (listHeight[i] == m_rAccessorySize.Height)
            {
                List<float> listWidth = m_rAccessoryParameters.width.valuesList;
                m_rAccessorySize.Width = listWidth[i];
            }
        }
    }
}
