/*
 * Stretches a flat mesh to the accessory's width and height. Each vertex is sorted into one of
 * four corner groups by the signs of its x and z coordinates, and each group is moved to the
 * matching corner. Awake records every corner's origin from initialSize, which the grouped mesh
 * reads through GetVertexGroupOrigin; each update then places the corners at plus or minus half
 * the current size and applies the four moves together.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/Accessories/Renderer/Mesh/AccessoryScalableCornersMesh")]
public class AccessoryScalableCornersMesh : AccessoryGroupedVertexMeshBase
{
    /// <summary>
    /// Values double as vertex group indices; Count sizes the origin array.
    /// </summary>
    public enum EVertexGroup
    {
        TopLeft = 0,
        TopRight,
        BottomLeft,
        BottomRight,

        Count
    }

    private Vector3[] m_oVertexGroupOrigins;

    /// <summary>
    /// Size of the model mesh along x and z; the corner origins sit at half of it.
    /// </summary>
    public Vector2 initialSize = Vector2.one;

    protected override int ChooseVertexGroupIndex(Vector3 a_f3Vertex)
    {
        return (int)ChooseVertexGroup(a_f3Vertex);
    }

    protected override Vector3 GetVertexGroupOrigin(int a_iVertexGroupIndex)
    {
        // Filled in Awake and valid for indices 0 to 3.
        return m_oVertexGroupOrigins[a_iVertexGroupIndex];
    }

    void Awake()
	{
        Vector2 f2HalfSize = initialSize * 0.5f;
        // Example: initialSize (2, 4) gives TopLeft (-1, 0, 2), TopRight (1, 0, 2), BottomLeft
        // (-1, 0, -2) and BottomRight (1, 0, -2); top means positive z.
        m_oVertexGroupOrigins = new Vector3[(int)EVertexGroup.Count] { new Vector3(-f2HalfSize.x, 0f, f2HalfSize.y), new Vector3(f2HalfSize.x, 0f, f2HalfSize.y), new Vector3(-f2HalfSize.x, 0f, -f2HalfSize.y), new Vector3(f2HalfSize.x, 0f, -f2HalfSize.y) };
	}

    private EVertexGroup ChooseVertexGroup(Vector3 a_f3Vertex)
    {
        // A coordinate of exactly 0 counts as positive. The four branches cover every sign pair,
        // so this default is kept only when a comparison fails, as with NaN.
        EVertexGroup eResultVertexGroup = EVertexGroup.BottomLeft;

        if (a_f3Vertex.x < 0f && a_f3Vertex.z >= 0f)
        {
            eResultVertexGroup = EVertexGroup.TopLeft;
        }
        else if (a_f3Vertex.x >= 0f && a_f3Vertex.z >= 0f)
        {
            eResultVertexGroup = EVertexGroup.TopRight;
        }
        else if (a_f3Vertex.x < 0f && a_f3Vertex.z < 0f)
        {
            eResultVertexGroup = EVertexGroup.BottomLeft;
        }
        else if (a_f3Vertex.x >= 0f && a_f3Vertex.z < 0f)
        {
            eResultVertexGroup = EVertexGroup.BottomRight;
        }

        return eResultVertexGroup;
    }

    protected override void UpdateGroupedVertexMesh(GroupedVertexMesh a_rGroupedVertexMesh, AccessorySize a_rAccessorySize)
    {
        // The accessory height is used as the length along z.
        UpdateMesh(a_rGroupedVertexMesh, a_rAccessorySize.Width, a_rAccessorySize.Height);
    }

    private void UpdateMesh(GroupedVertexMesh a_rGroupedVertexMesh, float a_fWidth, float a_fLength)
    {
        float fHalfWidth = a_fWidth * 0.5f;
        float fHalfLength = a_fLength * 0.5f;

        TransformVertexGroup(a_rGroupedVertexMesh, (int)EVertexGroup.BottomLeft, -fHalfWidth, 0f, -fHalfLength);
        TransformVertexGroup(a_rGroupedVertexMesh, (int)EVertexGroup.TopLeft, -fHalfWidth, 0f, fHalfLength);
        TransformVertexGroup(a_rGroupedVertexMesh, (int)EVertexGroup.BottomRight, fHalfWidth, 0f, -fHalfLength);
        TransformVertexGroup(a_rGroupedVertexMesh, (int)EVertexGroup.TopRight, fHalfWidth, 0f, fHalfLength);

        // All four corners are set before the transformations are applied in one pass.
        a_rGroupedVertexMesh.ApplyVertexGroupsTransformations();
    }

    protected void TransformVertexGroup(GroupedVertexMesh a_rGroupVertexMesh, int a_iVertexGroupIndex, float a_fX, float a_fY, float a_fZ)
    {
        a_rGroupVertexMesh.TransformVertexGroup(a_iVertexGroupIndex, a_fX, a_fY, a_fZ, 1f);
    }

}
