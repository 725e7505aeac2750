// Stand-in for the gk toolkit (not the toolkit itself): sets the text and colour of its object's TextMesh (one is added if missing).
using UnityEngine;

public class gkTextMeshColor : MonoBehaviour
{
	public void SetText(string a_sText) { TextMesh.text = a_sText; }

	// Used by gkAlphaTransition_TextMeshColor.
	internal Color TextColor
	{
		get { return TextMesh.color; }
		set { TextMesh.color = value; }
	}

	private TextMesh TextMesh
	{
		get
		{
			TextMesh rTextMesh = GetComponent<TextMesh>();
			return rTextMesh != null ? rTextMesh : gameObject.AddComponent<TextMesh>();
		}
	}
}
