// Stand-in for the gk toolkit (not the toolkit itself): gives every vertex of its object's own mesh one colour.
using UnityEngine;

public class gkVertexColor : MonoBehaviour
{
	[SerializeField]
	private Color m_oVertexColor = Color.white;

	// Setting it recolours the mesh at once.
	public Color VertexColor
	{
		get { return m_oVertexColor; }
		set
		{
			m_oVertexColor = value;
			ApplyVertexColor();
		}
	}

	// The MeshFilter's own copy of its mesh (the filter is added if missing), the one shown and coloured.
	public Mesh MeshInstance
	{
		get
		{
			MeshFilter rMeshFilter = GetComponent<MeshFilter>();
			return (rMeshFilter != null ? rMeshFilter : gameObject.AddComponent<MeshFilter>()).mesh;
		}
	}

	private void Start()
	{
		ApplyVertexColor();
	}

	private void ApplyVertexColor()
	{
		Mesh rMesh = MeshInstance;
		Color[] aColors = new Color[rMesh.vertexCount];
		for (int i = 0; i < aColors.Length; ++i)
			aColors[i] = m_oVertexColor;
		rMesh.colors = aColors;
	}
}
