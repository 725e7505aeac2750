/*
 * Fades a background in and plays a blueprint appearance animation when ModeManager starts bays
 * mode, and reverses both when it ends. The blueprint GameObject is activated before its animation
 * plays and deactivated only from the completion callback of the reverse animation. Start leaves
 * it inactive.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Transitions/Transitions_BluePrint")]
public class Transitions_BluePrint : MonoBehaviour {
	public float						transitionDuration = 0.5f;
	public List<gkVertexColor>			backgroundVertexColors;
	public Animation					bluePrintApparitionAnimationComponent;

	private gkAlphaTransition_VertexColor	m_oBackgroundFadeTransition;
	private gkAnimationTransition			m_oBluePrintAppearTransition;

	// LIFECYCLE =====================================================================
	void Awake() {
		// Subscribed in Awake and released in OnDestroy, so the static events stop reaching this
		// component once it is destroyed.
		ModeManager.onBaysModeBegin += OnBayModeBegin;
		ModeManager.onBaysModeEnd += OnBayModeEnd;
	}
	void Start () {
		m_oBackgroundFadeTransition					= gkAlphaTransition_VertexColor.CreateTransition(backgroundVertexColors, gameObject);
		// The same transitionDuration drives both the fade and the appearance animation.
		m_oBackgroundFadeTransition.InitializeTransition(0f, 0f, 1f, transitionDuration);

		m_oBluePrintAppearTransition				= gkAnimationTransition.CreateTransition(gameObject);
		m_oBluePrintAppearTransition.InitializeTransition(0, transitionDuration, bluePrintApparitionAnimationComponent);

		DeactivateBluePrint();
	}
	void OnDestroy() {
		ModeManager.onBaysModeBegin -= OnBayModeBegin;
		ModeManager.onBaysModeEnd -= OnBayModeEnd;
	}
	// ------------------------------------------------------------
	private void OnBayModeBegin() {
		// The background fade and the blueprint start together, and neither waits for the other.
		ShowBackground();
		ShowBluePrint();
	}
	private void OnBayModeEnd() {
		HideBackground();
		HideBluePrint();
	}
	// ------------------------------------------------------------
	private void ShowBackground() {
		m_oBackgroundFadeTransition.PlayTransition();
	}
	private void HideBackground() {
		m_oBackgroundFadeTransition.PlayTransitionInReverse();
	}
	// ------------------------------------------------------------
	private void ShowBluePrint() {
		ActivateBluePrint();
		m_oBluePrintAppearTransition.PlayTransition();
	}
	private void HideBluePrint() {
		// DeactivateBluePrint runs when the reverse animation finishes, so the blueprint stays
		// active while it plays out.
		m_oBluePrintAppearTransition.PlayTransitionInReverse(DeactivateBluePrint);
	}
	// ------------------------------------------------------------
	private void ActivateBluePrint() {
		bluePrintApparitionAnimationComponent.gameObject.SetActive(true);
	}
	private void DeactivateBluePrint() {
		bluePrintApparitionAnimationComponent.gameObject.SetActive(false);
	}
}
