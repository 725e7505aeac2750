/*
 * Keeps the list of accessories placed on one building surface and tells each accessory when it
 * joins or leaves. Adding or removing an accessory that snaps to the ridge pole does the same on
 * the opposite roof surface, so such an accessory is listed on both roof sides. Start and stop of
 * surface editing are passed on to every listed accessory, and RemoveAllAccessories destroys them
 * through the accessory factory before clearing the list. Initialize has to run first, because the
 * roof lookup reads the stored surface.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/Building/Surface/SurfaceAccessories")]
public class SurfaceAccessories : MonoBehaviour
{
    [SerializeField]
    [HideInInspector]
    private BuildingSurface m_rSurface = null;

    /// <summary>
    /// Not serialized, so it starts empty when loaded.
    /// </summary>
    private List<Accessory> m_oAccessories = new List<Accessory>();

    public BuildingSurface Surface
    {
        get
        {
            return m_rSurface;
        }
    }

    public List<Accessory> GetAccessoryList()
    {
        // Returns the live list rather than a copy, so changes made by callers affect this
        // surface.
        return m_oAccessories;
    }

    public void RemoveAllAccessories()
    {
        foreach (Accessory rAccessory in m_oAccessories)
        {
            if (rAccessory != null)
            {
                // Null entries, such as accessories already destroyed, are skipped.
                AccessoryFactory.Instance.DestroyAccessory(rAccessory, false);
            }
        }
        m_oAccessories.Clear();
    }

    public void AddAccessory(Accessory a_rAccessory)
    {
        _AddAccessory(a_rAccessory);

        // A ridge-pole accessory is mirrored on the other roof side; on a surface that is not a
        // roof only this list changes.
        if (IsAccessoryOnRidgePole(a_rAccessory))
        {
            SurfaceAccessories rOtherRoofSurfaceAccessories = TryGetOtherRoofSurfaceAccessories();
            if (rOtherRoofSurfaceAccessories != null)
            {
                rOtherRoofSurfaceAccessories._AddAccessory(a_rAccessory);
            }
        }
    }

    /// <summary>
    /// With a_bRemoveFromList false the entry stays listed and only OnRemoveFromSurface runs, on
    /// both roof sides for a ridge-pole accessory.
    /// </summary>
    public void RemoveAccessory(Accessory a_rAccessory, bool a_bRemoveFromList = true)
    {
        _RemoveAccessory(a_rAccessory, a_bRemoveFromList);

        if (IsAccessoryOnRidgePole(a_rAccessory))
        {
            SurfaceAccessories rOtherRoofSurfaceAccessories = TryGetOtherRoofSurfaceAccessories();
            if (rOtherRoofSurfaceAccessories != null)
            {
                rOtherRoofSurfaceAccessories._RemoveAccessory(a_rAccessory, a_bRemoveFromList);
            }
        }
    }

    public void StartSurfaceEditing()
    {
        foreach (Accessory rAccessory in m_oAccessories)
        {
            rAccessory.StartSurfaceEditing();
        }
    }

    public void StopSurfaceEditing()
    {
        foreach (Accessory rAccessory in m_oAccessories)
        {
            rAccessory.StopSurfaceEditing();
        }
    }

    public void Initialize(BuildingSurface a_rSurface)
    {
        name = a_rSurface.name + "_Accessories";
        m_rSurface = a_rSurface;
    }

    public void UpdateSurfaceAccessories()
    {
        UpdatePlacement();
    }

    private void UpdatePlacement()
    {
        // Keeps this holder at its parent's origin and orientation.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;           
    }

    private bool IsAccessoryOnRidgePole(Accessory a_rAccessory)
    {
        return a_rAccessory.draggingController.snapOnRidgePole != null;
    }

    private SurfaceAccessories TryGetOtherRoofSurfaceAccessories()
    {
        if(m_rSurface.surfaceType == ESurfaceType.Roof)
        {
            // Any roof other than RoofLeft is paired with RoofLeft, so RoofRight maps to RoofLeft.
            ESurface eOtherRoof = ESurface.RoofLeft;
            if(m_rSurface.surface == ESurface.RoofLeft)
            {
                eOtherRoof = ESurface.RoofRight;
            }
            return BuildingSurfaces.Instance.GetSurface(eOtherRoof).Accessories;
        }
        return null;
    }

    private void _AddAccessory(Accessory a_rAccessory)
    {
        if (a_rAccessory != null)
        {
            // Duplicates are not checked; adding the same accessory twice lists it twice.
            m_oAccessories.Add(a_rAccessory);
            a_rAccessory.OnAddToSurface(m_rSurface);
        }
    }

    private void _RemoveAccessory(Accessory a_rAccessory, bool a_bRemoveFromList)
    {
        if (a_rAccessory != null)
        {
            if (a_bRemoveFromList)
            {
                // List.Remove drops only the first matching entry.
                m_oAccessories.Remove(a_rAccessory);
            }
            a_rAccessory.OnRemoveFromSurface(m_rSurface);
        }
    }
}
