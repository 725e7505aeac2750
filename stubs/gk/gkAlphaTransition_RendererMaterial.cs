// Stand-in for the gk toolkit (not the toolkit itself): a transition fading the alpha of renderers' material colour over game time.
using System.Collections.Generic;

using UnityEngine;

// Renderers without a material are skipped.
public class gkAlphaTransition_RendererMaterial : gkAlphaTransition<Renderer>
{
	private bool m_bSharedMaterial;

	// With a_bSharedMaterial the shared material fades (every object using it too); else each renderer's own copy.
	public static gkAlphaTransition_RendererMaterial CreateTransition(List<Renderer> a_rRenderers, bool a_bSharedMaterial, GameObject a_rGameObject)
	{
		gkAlphaTransition_RendererMaterial oTransition = Create<gkAlphaTransition_RendererMaterial>(a_rRenderers, a_rGameObject);
		oTransition.m_bSharedMaterial = a_bSharedMaterial;
		return oTransition;
	}

	public static gkAlphaTransition_RendererMaterial CreateTransition(Renderer a_rRenderer, bool a_bSharedMaterial, GameObject a_rGameObject)
	{
		return CreateTransition(new List<Renderer> { a_rRenderer }, a_bSharedMaterial, a_rGameObject);
	}

	protected override void SetAlpha(Renderer a_rRenderer, float a_fAlpha)
	{
		Material rMaterial = m_bSharedMaterial ? a_rRenderer.sharedMaterial : a_rRenderer.material;
		if (rMaterial == null)
			return;
		Color oColor = rMaterial.color;
		oColor.a = a_fAlpha;
		rMaterial.color = oColor;
	}
}
