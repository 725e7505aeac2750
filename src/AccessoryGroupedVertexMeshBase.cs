/*
 * Base for accessories that reshape a mesh by moving groups of its vertices whenever the accessory
 * size changes. Start builds a GroupedVertexMesh from the vertex-color component's mesh instance,
 * passing the virtual grouping, origin and working-mesh hooks as delegates, and then applies the
 * current size once. Later size changes run the same update. Subclasses override the hooks; by
 * default every vertex falls in group 0 with origin zero and the update does nothing.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/GroupedVertex/AccessoryGroupedVertexMeshBase")]
public abstract class AccessoryGroupedVertexMeshBase : AccessorySizeAttribute
{
    private GroupedVertexMesh m_rGroupedVertexMesh = null;

    protected virtual int ChooseVertexGroupIndex(Vector3 a_f3Vertex)
    {
        return 0;
    }

    protected virtual Vector3 GetVertexGroupOrigin(int a_iVertexGroupIndex)
    {
        return Vector3.zero;
    }

    protected virtual void UpdateGroupedVertexMesh(GroupedVertexMesh a_rGroupedVertexMesh, AccessorySize a_rAccessorySize)
    {
    }

    protected override void OnSizeChange()
    {
        UpdateGroupedVertexMesh();
    }

    protected override void Start()
    {
        base.Start();

        gkVertexColor rVertexColor = GetComponent<gkVertexColor>();
        // Needs a gkVertexColor on the same GameObject; the grouped mesh is built only here, so
        // size updates before Start have no mesh to work on.
        m_rGroupedVertexMesh = CreateNewGroupVertexMesh(rVertexColor.MeshInstance);
        UpdateGroupedVertexMesh();
    }

    private void UpdateGroupedVertexMesh()
    {
        // With no size assigned, the update is skipped and the mesh stays as built.
        if (accessorySize != null)
        {
            UpdateGroupedVertexMesh(m_rGroupedVertexMesh, accessorySize);
        }
    }

    private GroupedVertexMesh CreateNewGroupVertexMesh(Mesh a_rSourceMesh)
    {
        return new GroupedVertexMesh(a_rSourceMesh, new GroupedVertexMesh.ChooseVertexGroupIndexFunction(ChooseVertexGroupIndex), new GroupedVertexMesh.GetVertexGroupOriginFunction(GetVertexGroupOrigin), new GroupedVertexMesh.CreateWorkingMeshFromModelMesh(CreateWorkingMeshFromModelMesh));
    }

    /// <summary>
    /// Hands the model mesh back as the working mesh, with no copy made here.
    /// </summary>
    private Mesh CreateWorkingMeshFromModelMesh(Mesh a_rModelMesh)
    {
        return a_rModelMesh;
    }

}
