// Stand-in for the gk toolkit (not the toolkit itself): a transition fading the alpha of renderers' material colour over game time.
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Percent p gives each renderer's material colour the alpha Lerp(alpha at 0, alpha at 1, p);
/// red, green and blue are kept. Renderers without a material are skipped. See gkTransition for
/// playing.
/// </summary>
public class gkAlphaTransition_RendererMaterial : gkTransition
{
	private readonly List<Renderer> m_oRenderers = new List<Renderer>();
	private bool m_bSharedMaterial;
	private float m_fAlphaAtPercent0;
	private float m_fAlphaAtPercent1 = 1.0f;

	/// <summary>
	/// Adds the transition to the game object (it runs in that object's Update) for these
	/// renderers. With a_bSharedMaterial the renderers' shared material is faded, so every object
	/// using that material fades too; without it each renderer gets and fades its own copy
	/// (Renderer.material). A null list or entry is skipped.
	/// </summary>
	public static gkAlphaTransition_RendererMaterial CreateTransition(List<Renderer> a_rRenderers, bool a_bSharedMaterial, GameObject a_rGameObject)
	{
		gkAlphaTransition_RendererMaterial oTransition = a_rGameObject.AddComponent<gkAlphaTransition_RendererMaterial>();
		oTransition.m_bSharedMaterial = a_bSharedMaterial;
		if (a_rRenderers != null)
		{
			foreach (Renderer rRenderer in a_rRenderers)
			{
				if (rRenderer != null)
				{
					oTransition.m_oRenderers.Add(rRenderer);
				}
			}
		}
		return oTransition;
	}

	/// <summary>Same, for one renderer.</summary>
	public static gkAlphaTransition_RendererMaterial CreateTransition(Renderer a_rRenderer, bool a_bSharedMaterial, GameObject a_rGameObject)
	{
		return CreateTransition(new List<Renderer> { a_rRenderer }, a_bSharedMaterial, a_rGameObject);
	}

	/// <summary>
	/// Sets the alphas at percent 0 and 1 and the duration of a full sweep, and shows the initial
	/// percent at once.
	/// </summary>
	public void InitializeTransition(float a_fInitialPercent, float a_fAlphaAtPercent0, float a_fAlphaAtPercent1, float a_fDuration)
	{
		m_fAlphaAtPercent0 = a_fAlphaAtPercent0;
		m_fAlphaAtPercent1 = a_fAlphaAtPercent1;
		InitializeTransitionPercentAndDuration(a_fInitialPercent, a_fDuration);
	}

	protected override void ApplyTransitionPercent(float a_fPercent)
	{
		float fAlpha = Mathf.Lerp(m_fAlphaAtPercent0, m_fAlphaAtPercent1, a_fPercent);
		foreach (Renderer rRenderer in m_oRenderers)
		{
			if (rRenderer == null)
			{
				continue;
			}
			Material rMaterial = m_bSharedMaterial ? rRenderer.sharedMaterial : rRenderer.material;
			if (rMaterial == null)
			{
				continue;
			}
			Color oColor = rMaterial.color;
			oColor.a = fAlpha;
			rMaterial.color = oColor;
		}
	}
}
