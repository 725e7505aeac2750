// Stand-in for the gk toolkit (not the toolkit itself): a transition fading the alpha of gkTextMeshColor texts over game time.
using System.Collections.Generic;

using UnityEngine;

public class gkAlphaTransition_TextMeshColor : gkAlphaTransition<gkTextMeshColor>
{
	public static gkAlphaTransition_TextMeshColor CreateTransition(List<gkTextMeshColor> a_rTextMeshColors, GameObject a_rGameObject)
	{
		return Create<gkAlphaTransition_TextMeshColor>(a_rTextMeshColors, a_rGameObject);
	}

	protected override void SetAlpha(gkTextMeshColor a_rTextMeshColor, float a_fAlpha)
	{
		Color oColor = a_rTextMeshColor.TextColor;
		oColor.a = a_fAlpha;
		a_rTextMeshColor.TextColor = oColor;
	}
}
