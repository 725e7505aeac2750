// Stand-in for the gk toolkit (not the toolkit itself): gives every vertex of its object's own mesh one colour.
using UnityEngine;

/// <summary>
/// Works on the object's MeshFilter (one is added if missing): the first use makes the filter's
/// own copy of its mesh (MeshInstance) and every vertex of that copy gets VertexColor.
/// </summary>
public class gkVertexColor : MonoBehaviour
{
	[SerializeField]
	private Color m_oVertexColor = Color.white;

	/// <summary>
	/// The colour of every vertex. Setting it recolours the mesh at once.
	/// </summary>
	public Color VertexColor
	{
		get { return m_oVertexColor; }
		set
		{
			m_oVertexColor = value;
			ApplyVertexColor();
		}
	}

	/// <summary>
	/// This object's own mesh (a copy of the filter's shared mesh, made on first use), the one
	/// shown and coloured.
	/// </summary>
	public Mesh MeshInstance
	{
		get
		{
			MeshFilter rMeshFilter = GetComponent<MeshFilter>();
			if (rMeshFilter == null)
			{
				rMeshFilter = gameObject.AddComponent<MeshFilter>();
			}
			return rMeshFilter.mesh;
		}
	}

	// LIFECYCLE ====================================================================
	private void Start()
	{
		ApplyVertexColor();
	}

	// PRIVATE ======================================================================
	private void ApplyVertexColor()
	{
		Mesh rMesh = MeshInstance;
		Color[] aColors = new Color[rMesh.vertexCount];
		for (int i = 0; i < aColors.Length; ++i)
		{
			aColors[i] = m_oVertexColor;
		}
		rMesh.colors = aColors;
	}
}
