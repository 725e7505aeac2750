// Stand-in for the gk toolkit (not the toolkit itself): the shared part of the alpha transitions (a helper of the stand-in).
using System.Collections.Generic;

using UnityEngine;

// Percent p gives each target the alpha Lerp(alpha at 0, alpha at 1, p); red, green and blue are kept.
public abstract class gkAlphaTransition<T> : gkTransition where T : Component
{
	private readonly List<T> m_oTargets = new List<T>();
	private float m_fAlphaAtPercent0;
	private float m_fAlphaAtPercent1 = 1.0f;

	// Adds the transition to the game object (it runs in that object's Update); null entries are skipped.
	protected static TTransition Create<TTransition>(List<T> a_rTargets, GameObject a_rGameObject) where TTransition : gkAlphaTransition<T>
	{
		TTransition oTransition = a_rGameObject.AddComponent<TTransition>();
		if (a_rTargets != null)
			oTransition.m_oTargets.AddRange(a_rTargets.FindAll(rTarget => rTarget != null));
		return oTransition;
	}

	// Shows the initial percent at once.
	public void InitializeTransition(float a_fInitialPercent, float a_fAlphaAtPercent0, float a_fAlphaAtPercent1, float a_fDuration)
	{
		m_fAlphaAtPercent0 = a_fAlphaAtPercent0;
		m_fAlphaAtPercent1 = a_fAlphaAtPercent1;
		InitializeTransitionPercentAndDuration(a_fInitialPercent, a_fDuration);
	}

	protected override void ApplyTransitionPercent(float a_fPercent)
	{
		float fAlpha = Mathf.Lerp(m_fAlphaAtPercent0, m_fAlphaAtPercent1, a_fPercent);
		foreach (T rTarget in m_oTargets)
			if (rTarget != null)
				SetAlpha(rTarget, fAlpha);
	}

	protected abstract void SetAlpha(T a_rTarget, float a_fAlpha);
}
