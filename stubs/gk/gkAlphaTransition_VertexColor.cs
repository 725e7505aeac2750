// Stand-in for the gk toolkit (not the toolkit itself): a transition fading the alpha of gkVertexColor colours over game time.
using System.Collections.Generic;

using UnityEngine;

public class gkAlphaTransition_VertexColor : gkAlphaTransition<gkVertexColor>
{
	public static gkAlphaTransition_VertexColor CreateTransition(List<gkVertexColor> a_rVertexColors, GameObject a_rGameObject)
	{
		return Create<gkAlphaTransition_VertexColor>(a_rVertexColors, a_rGameObject);
	}

	public static gkAlphaTransition_VertexColor CreateTransition(gkVertexColor a_rVertexColor, GameObject a_rGameObject)
	{
		return CreateTransition(new List<gkVertexColor> { a_rVertexColor }, a_rGameObject);
	}

	protected override void SetAlpha(gkVertexColor a_rVertexColor, float a_fAlpha)
	{
		Color oColor = a_rVertexColor.VertexColor;
		oColor.a = a_fAlpha;
		a_rVertexColor.VertexColor = oColor;
	}
}
