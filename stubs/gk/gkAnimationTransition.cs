// Stand-in for the gk toolkit (not the toolkit itself): a transition moving Animation components through their clip over game time.
using System.Collections.Generic;

using UnityEngine;

// The engine stand-in's Animation has no clips to sample: the pose is only TransitionPercent.
public class gkAnimationTransition : gkTransition
{
	// Adds the transition to the game object; it runs in that object's Update.
	public static gkAnimationTransition CreateTransition(GameObject a_rGameObject)
	{
		return a_rGameObject.AddComponent<gkAnimationTransition>();
	}

	public void InitializeTransition(float a_fInitialPercent, float a_fDuration, Animation a_rAnimation)
	{
		InitializeTransitionPercentAndDuration(a_fInitialPercent, a_fDuration);
	}

	public void InitializeTransition(float a_fInitialPercent, float a_fDuration, List<Animation> a_rAnimations)
	{
		InitializeTransitionPercentAndDuration(a_fInitialPercent, a_fDuration);
	}

	protected override void ApplyTransitionPercent(float a_fPercent)
	{
	}
}
