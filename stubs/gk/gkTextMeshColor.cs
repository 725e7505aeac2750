// Stand-in for the gk toolkit (not the toolkit itself): sets the text and colour of its object's TextMesh.
using UnityEngine;

/// <summary>
/// Works on the object's TextMesh (one is added if missing).
/// </summary>
public class gkTextMeshColor : MonoBehaviour
{
	/// <summary>Shows this text.</summary>
	public void SetText(string a_sText)
	{
		TextMesh.text = a_sText;
	}

	/// <summary>The text's colour. Used by gkAlphaTransition_TextMeshColor.</summary>
	internal Color TextColor
	{
		get { return TextMesh.color; }
		set { TextMesh.color = value; }
	}

	// PRIVATE ======================================================================
	private TextMesh TextMesh
	{
		get
		{
			TextMesh rTextMesh = GetComponent<TextMesh>();
			if (rTextMesh == null)
			{
				rTextMesh = gameObject.AddComponent<TextMesh>();
			}
			return rTextMesh;
		}
	}
}
