// Stand-in for the gk toolkit (not the toolkit itself): the base of the gk transitions (a percent moved over game time toward a target, with an end callback).
using System;

using UnityEngine;

/// <summary>
/// A transition is a percent between 0 and 1 that a subclass turns into a look (an alpha, an
/// animation pose). Playing moves the percent toward a target at 1 / duration per second of game
/// time (Time.deltaTime, in Update), so a full sweep from 0 to 1 takes the duration. When the
/// target is reached the end callback given with that play is called once. A new play replaces the
/// pending callback of the previous one, which is then never called.
/// </summary>
public abstract class gkTransition : MonoBehaviour
{
	private float m_fPercent;
	private float m_fDuration;
	private float m_fTargetPercent;
	private bool m_bPlaying;
	private Action m_oOnEnd;

	/// <summary>
	/// The current percent. Setting it jumps there at once (clamped to 0..1) and shows it; a play
	/// in progress carries on from there toward its target.
	/// </summary>
	public float TransitionPercent
	{
		get { return m_fPercent; }
		set
		{
			m_fPercent = Mathf.Clamp(value, 0.0f, 1.0f);
			ApplyTransitionPercent(m_fPercent);
		}
	}

	/// <summary>Plays toward 1.</summary>
	public void PlayTransition(Action a_oOnEnd = null)
	{
		PlayTransitionTo(1.0f, a_oOnEnd);
	}

	/// <summary>Plays toward 0.</summary>
	public void PlayTransitionInReverse(Action a_oOnEnd = null)
	{
		PlayTransitionTo(0.0f, a_oOnEnd);
	}

	/// <summary>
	/// Plays toward the target percent (clamped to 0..1). Already there, the transition ends on the
	/// next Update, which calls a_oOnEnd.
	/// </summary>
	public void PlayTransitionTo(float a_fTargetPercent, Action a_oOnEnd = null)
	{
		m_fTargetPercent = Mathf.Clamp(a_fTargetPercent, 0.0f, 1.0f);
		m_oOnEnd = a_oOnEnd;
		m_bPlaying = true;
	}

	// SUBCLASSES ===================================================================
	/// <summary>
	/// Sets the duration of a full sweep and the starting percent, shown at once. Stops any play.
	/// </summary>
	protected void InitializeTransitionPercentAndDuration(float a_fInitialPercent, float a_fDuration)
	{
		m_fDuration = Mathf.Max(a_fDuration, 0.0f);
		m_bPlaying = false;
		m_oOnEnd = null;
		TransitionPercent = a_fInitialPercent;
	}

	/// <summary>Shows the given percent.</summary>
	protected abstract void ApplyTransitionPercent(float a_fPercent);

	// LIFECYCLE ====================================================================
	private void Update()
	{
		if (m_bPlaying == false)
		{
			return;
		}

		float fStep = m_fDuration > 0.0f ? Time.deltaTime / m_fDuration : float.PositiveInfinity;
		float fPercent = m_fPercent;
		if (fPercent < m_fTargetPercent)
		{
			fPercent = Mathf.Min(fPercent + fStep, m_fTargetPercent);
		}
		else if (fPercent > m_fTargetPercent)
		{
			fPercent = Mathf.Max(fPercent - fStep, m_fTargetPercent);
		}
		m_fPercent = fPercent;
		ApplyTransitionPercent(m_fPercent);

		if (m_fPercent == m_fTargetPercent)
		{
			m_bPlaying = false;
			Action oOnEnd = m_oOnEnd;
			m_oOnEnd = null;
			if (oOnEnd != null)
			{
				oOnEnd();
			}
		}
	}
}
