// Stand-in for the gk toolkit (not the toolkit itself): a transition moving Animation components through their clip over game time.
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Percent p stands for the animations' pose at p of their clip (0 = first frame, 1 = last). The
/// engine stand-in's Animation has no clips or curves to sample, so the pose is only this
/// transition's TransitionPercent (the animations are held, not sampled). See
/// gkTransition for playing.
/// </summary>
public class gkAnimationTransition : gkTransition
{
	private readonly List<Animation> m_oAnimations = new List<Animation>();

	/// <summary>
	/// Adds the transition to the game object; it runs in that object's Update.
	/// </summary>
	public static gkAnimationTransition CreateTransition(GameObject a_rGameObject)
	{
		return a_rGameObject.AddComponent<gkAnimationTransition>();
	}

	/// <summary>
	/// Sets the animation driven, the duration of a full sweep from 0 to 1, and the starting
	/// percent, shown at once.
	/// </summary>
	public void InitializeTransition(float a_fInitialPercent, float a_fDuration, Animation a_rAnimation)
	{
		InitializeTransition(a_fInitialPercent, a_fDuration, new List<Animation> { a_rAnimation });
	}

	/// <summary>
	/// Same, for several animations moved together. A null list or entry is skipped.
	/// </summary>
	public void InitializeTransition(float a_fInitialPercent, float a_fDuration, List<Animation> a_rAnimations)
	{
		m_oAnimations.Clear();
		if (a_rAnimations != null)
		{
			foreach (Animation rAnimation in a_rAnimations)
			{
				if (rAnimation != null)
				{
					m_oAnimations.Add(rAnimation);
				}
			}
		}
		InitializeTransitionPercentAndDuration(a_fInitialPercent, a_fDuration);
	}

	protected override void ApplyTransitionPercent(float a_fPercent)
	{
		// Nothing to sample on the engine stand-in's Animation: the percent is the pose.
	}
}
