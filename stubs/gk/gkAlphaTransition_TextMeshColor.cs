// Stand-in for the gk toolkit (not the toolkit itself): a transition fading the alpha of gkTextMeshColor texts over game time.
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Percent p gives every text colour the alpha Lerp(alpha at 0, alpha at 1, p); red, green and
/// blue are kept. See gkTransition for playing.
/// </summary>
public class gkAlphaTransition_TextMeshColor : gkTransition
{
	private readonly List<gkTextMeshColor> m_oTextMeshColors = new List<gkTextMeshColor>();
	private float m_fAlphaAtPercent0;
	private float m_fAlphaAtPercent1 = 1.0f;

	/// <summary>
	/// Adds the transition to the game object (it runs in that object's Update) for these texts. A
	/// null list or entry is skipped.
	/// </summary>
	public static gkAlphaTransition_TextMeshColor CreateTransition(List<gkTextMeshColor> a_rTextMeshColors, GameObject a_rGameObject)
	{
		gkAlphaTransition_TextMeshColor oTransition = a_rGameObject.AddComponent<gkAlphaTransition_TextMeshColor>();
		if (a_rTextMeshColors != null)
		{
			foreach (gkTextMeshColor rTextMeshColor in a_rTextMeshColors)
			{
				if (rTextMeshColor != null)
				{
					oTransition.m_oTextMeshColors.Add(rTextMeshColor);
				}
			}
		}
		return oTransition;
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
		foreach (gkTextMeshColor rTextMeshColor in m_oTextMeshColors)
		{
			if (rTextMeshColor == null)
			{
				continue;
			}
			Color oColor = rTextMeshColor.TextColor;
			oColor.a = fAlpha;
			rTextMeshColor.TextColor = oColor;
		}
	}
}
