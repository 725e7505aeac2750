// Stand-in for the gk toolkit (not the toolkit itself): the base of the gk transitions (a percent moved over game time toward a target, with an end callback).
using System;

using UnityEngine;

// A subclass shows the percent (0 to 1). Playing moves it toward a target at 1 / duration per second of
// game time, in Update; on reaching it, the end callback given with that play is called once. A new play
// replaces the pending callback, which is then never called.
public abstract class gkTransition : MonoBehaviour
{
	private float m_fPercent;
	private float m_fDuration;
	private float m_fTargetPercent;
	private bool m_bPlaying;
	private Action m_oOnEnd;

	// Setting it jumps there at once (clamped); a play goes on from there.
	public float TransitionPercent
	{
		get { return m_fPercent; }
		set
		{
			m_fPercent = Mathf.Clamp(value, 0.0f, 1.0f);
			ApplyTransitionPercent(m_fPercent);
		}
	}

	public void PlayTransition(Action a_oOnEnd = null) { PlayTransitionTo(1.0f, a_oOnEnd); }

	public void PlayTransitionInReverse(Action a_oOnEnd = null) { PlayTransitionTo(0.0f, a_oOnEnd); }

	// Already at the target, the play ends (and calls a_oOnEnd) on the next Update.
	public void PlayTransitionTo(float a_fTargetPercent, Action a_oOnEnd = null)
	{
		m_fTargetPercent = Mathf.Clamp(a_fTargetPercent, 0.0f, 1.0f);
		m_oOnEnd = a_oOnEnd;
		m_bPlaying = true;
	}

	// Stops any play, and shows the starting percent at once.
	protected void InitializeTransitionPercentAndDuration(float a_fInitialPercent, float a_fDuration)
	{
		m_fDuration = Mathf.Max(a_fDuration, 0.0f);
		m_bPlaying = false;
		m_oOnEnd = null;
		TransitionPercent = a_fInitialPercent;
	}

	protected abstract void ApplyTransitionPercent(float a_fPercent);

	private void Update()
	{
		if (m_bPlaying == false)
			return;

		float fStep = m_fDuration > 0.0f ? Time.deltaTime / m_fDuration : float.PositiveInfinity;
		if (m_fPercent < m_fTargetPercent)
			m_fPercent = Mathf.Min(m_fPercent + fStep, m_fTargetPercent);
		else if (m_fPercent > m_fTargetPercent)
			m_fPercent = Mathf.Max(m_fPercent - fStep, m_fTargetPercent);
		ApplyTransitionPercent(m_fPercent);

		if (m_fPercent == m_fTargetPercent)
		{
			m_bPlaying = false;
			Action oOnEnd = m_oOnEnd;
			m_oOnEnd = null;
			if (oOnEnd != null)
				oOnEnd();
		}
	}
}
