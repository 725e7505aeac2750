// Stand-in for the gk toolkit (not the toolkit itself): a transition fading the alpha of gkVertexColor colours over game time.
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Percent p gives every vertex colour the alpha Lerp(alpha at 0, alpha at 1, p); red, green and
/// blue are kept. See gkTransition for playing.
/// </summary>
public class gkAlphaTransition_VertexColor : gkTransition
{
	private readonly List<gkVertexColor> m_oVertexColors = new List<gkVertexColor>();
	private float m_fAlphaAtPercent0;
	private float m_fAlphaAtPercent1 = 1.0f;

	/// <summary>
	/// Adds the transition to the game object (it runs in that object's Update) for these colours.
	/// A null list or entry is skipped.
	/// </summary>
	public static gkAlphaTransition_VertexColor CreateTransition(List<gkVertexColor> a_rVertexColors, GameObject a_rGameObject)
	{
		gkAlphaTransition_VertexColor oTransition = a_rGameObject.AddComponent<gkAlphaTransition_VertexColor>();
		if (a_rVertexColors != null)
		{
			foreach (gkVertexColor rVertexColor in a_rVertexColors)
			{
				if (rVertexColor != null)
				{
					oTransition.m_oVertexColors.Add(rVertexColor);
				}
			}
		}
		return oTransition;
	}

	/// <summary>Same, for one colour.</summary>
	public static gkAlphaTransition_VertexColor CreateTransition(gkVertexColor a_rVertexColor, GameObject a_rGameObject)
	{
		return CreateTransition(new List<gkVertexColor> { a_rVertexColor }, a_rGameObject);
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
		foreach (gkVertexColor rVertexColor in m_oVertexColors)
		{
			if (rVertexColor == null)
			{
				continue;
			}
			Color oColor = rVertexColor.VertexColor;
			oColor.a = fAlpha;
			rVertexColor.VertexColor = oColor;
		}
	}
}
