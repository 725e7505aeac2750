/*
 * While dragging on a surface, calls UpdateInfos on each listed dragging infos in each LateUpdate.
 * Each listed component still runs its own unforced LateUpdate, and Unity does not order
 * LateUpdate calls between components unless script execution order is set.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DragAndDrop/DraggingInfos/DraggingInfosRefresher")]
public class DraggingInfosRefresher : MonoBehaviour
{
    public List<DraggingInfos> draggingInfos;
    public SurfaceDraggingInfos surfaceDragger;

    //--------------------------------------------------------------------------------------------------

    private void LateUpdate()
    {
        //Do not update when dragger is inactive (accessory is being placed)
        if (!surfaceDragger.IsDraggingOnSurface)
            return;

        foreach(DraggingInfos rDraggingInfos in draggingInfos)
        {
            rDraggingInfos.UpdateInfos();
        }
    }
}
