/*
 * Drives UI screen transitions from ModeManager category changes. A background fades in for the
 * five categories listed in IsAnUIScreen, the Project screen has its own appearance animation, and
 * a list of pass-through animations each belong to one category. A pass-through animation plays
 * its first half when its category is entered and its second half forward or backward when it is
 * left. The direction follows the declared order of EModeCategory, depending on whether the user
 * moves to a lower or a higher category.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Transitions/Transitions_UIScreens")]
public class Transitions_UIScreens : MonoBehaviour {
	/// <summary>
	/// Serializable, so the Inspector can fill the list with an animation and a category for each
	/// entry.
	/// </summary>
	[Serializable]
	public class PassThroughAnimation {
		public Animation							animationComponent;
		public EModeCategory						modeCategory;
		private gkAnimationTransition				m_oPassThroughTransition;

		public void Initialize(GameObject a_rGameObject, float a_fTransitionDuration) {
			m_oPassThroughTransition				= gkAnimationTransition.CreateTransition(a_rGameObject);
			// The full 0 to 1 run gets twice transitionDuration, and each entry or exit covers
			// only half of it.
			m_oPassThroughTransition.InitializeTransition(0, a_fTransitionDuration * 2f, animationComponent);
			Deactivate();
		}
		// ------------------------------------------------------------
		public void OnLaunchModeCategory(EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory) {
			if (a_eModeCategory == modeCategory) {
				// Comeback means moving towards a lower category: entering from a higher one or
				// leaving for a lower one.
				bool bComeback = a_ePreviousModeCategory > modeCategory;
				Show(bComeback);
			}
			else if (a_ePreviousModeCategory == modeCategory) {
				bool bComeback = a_eModeCategory < modeCategory;
				Hide(bComeback);
			}
		}
		// ------------------------------------------------------------
		private void Show(bool a_bComeback) {
			Activate();

			float fTransitionPercent = m_oPassThroughTransition.TransitionPercent;
			// At rest at either end, the transition jumps to the side the user arrives from, so
			// coming from a higher category sets it to 1 and it plays from 1 to 0.5; caught
			// midway, it carries on from its current percent.
			if (fTransitionPercent <= 0 || fTransitionPercent >= 1) {
				if (a_bComeback) {
					m_oPassThroughTransition.TransitionPercent = 1;
				}
				else {
					m_oPassThroughTransition.TransitionPercent = 0;
				}
			}

			m_oPassThroughTransition.PlayTransitionTo(0.5f);
		}
		private void Hide(bool a_bComeback) {
			// Leaving for a lower category plays back to 0 and any other exit plays on to 1, and
			// the screen is deactivated once the target is reached.
			if (a_bComeback) {
				m_oPassThroughTransition.PlayTransitionTo(0.0f, Deactivate);
			}
			else {
				m_oPassThroughTransition.PlayTransitionTo(1.0f, Deactivate);
			}
		}
		// ------------------------------------------------------------
		private void Activate() {
			animationComponent.gameObject.SetActive(true);
		}
		private void Deactivate() {
			animationComponent.gameObject.SetActive(false);
		}
	}

	public float						transitionDuration = 0.5f;
	public gkVertexColor				backgroundVertexColor;
	public Animation					projectAnimationComponent;
	public List<PassThroughAnimation>	passThroughAnimations;

	private gkAlphaTransition_VertexColor	m_oBackgroundFadeTransition;
	private gkAnimationTransition			m_oProjectAppearTransition;

	// LIFECYCLE =====================================================================
	void Start () {
		m_oBackgroundFadeTransition					= gkAlphaTransition_VertexColor.CreateTransition(backgroundVertexColor, gameObject);
		m_oBackgroundFadeTransition.InitializeTransition(0f, 0f, 1f, transitionDuration);

		m_oProjectAppearTransition					= gkAnimationTransition.CreateTransition(gameObject);
		m_oProjectAppearTransition.InitializeTransition(0, transitionDuration, projectAnimationComponent);

		// The Project screen starts inactive, and each pass-through Initialize also deactivates
		// its own screen.
		DeactivateProject();

		// PassThrough
		foreach (PassThroughAnimation passthroughAnimation in passThroughAnimations) {
			passthroughAnimation.Initialize(gameObject, transitionDuration);
		}

		// Subscribed once the transitions exist, so the handler never meets them unset.
		ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
	}
	void OnDestroy () {
		ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
	}
	// ------------------------------------------------------------
	private void OnLaunchModeCategory(EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory) {
		// ModeCategory is an UI Screen
		if (IsAnUIScreen(a_eModeCategory)) {
			// The background fades in for any screen category and out for every other one, even
			// when the category did not change.
			ShowBackground();
		}
		else {
			HideBackground();
		}

		// Specific transitions when the ModeCategory is Project and its Previous
		if (a_eModeCategory == EModeCategory.Project) {
			ShowProject();
		}
		else if (a_ePreviousModeCategory == EModeCategory.Project) {
			// Project hides only when leaving Project, so moving between two other categories
			// leaves its animation untouched.
			HideProject();
		}

		// Shared transitions
		foreach (PassThroughAnimation passthroughAnimation in passThroughAnimations) {
			// Every pass-through entry sees each change and reacts only when its own category is
			// the new or the previous one.
			passthroughAnimation.OnLaunchModeCategory(a_eModeCategory, a_ePreviousModeCategory);
		}
	}
	// ------------------------------------------------------------
	private bool IsAnUIScreen(EModeCategory a_eModeCategory) {
		switch (a_eModeCategory) {
		case EModeCategory.Splash:
		case EModeCategory.Project:
		case EModeCategory.Localisation:
		case EModeCategory.Erection:
		case EModeCategory.Pricing:
			return true;

		default:
			return false;
		}
	}
	private void ShowBackground() {
		m_oBackgroundFadeTransition.PlayTransition();
	}
	private void HideBackground() {
		m_oBackgroundFadeTransition.PlayTransitionInReverse();
	}
	// ------------------------------------------------------------
	private void ShowProject() {
		ActivateProject();
		m_oProjectAppearTransition.PlayTransition();
	}
	private void HideProject() {
		m_oProjectAppearTransition.PlayTransitionInReverse(DeactivateProject);
	}
	// ------------------------------------------------------------
	private void ActivateProject() {
		projectAnimationComponent.gameObject.SetActive(true);
	}
	private void DeactivateProject() {
		projectAnimationComponent.gameObject.SetActive(false);
	}
}
