/*
 * Opens, closes, shows and hides the dimension screens and the configuration fade when ModeManager
 * changes category. Two animation transitions open and close the dimensions and their HUD. Three
 * alpha transitions fade the dimension renderers, vertex colours and text meshes together, and a
 * fourth fades the configuration renderer. Each GameObject list is activated just before its
 * opening or showing transition starts and deactivated when the closing or hiding transition calls
 * back. Start builds the transitions, puts every list in its closed state and only then
 * subscribes.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Transitions/TransitionsBetweenDimensionsAndConfiguration")]
public class TransitionsBetweenDimensionsAndConfiguration : MonoBehaviour {
	public List<Animation>				dimensionsHudAnimationComponent;
	public Animation					dimensionsAnimationComponent;
	public float						fadeDuration = 0.5f;
	public List<Renderer>				dimensionsRenderers;
	public List<gkVertexColor>			dimensionsVertexColors;
	public List<gkTextMeshColor>		dimensionsTextMeshColors;
	public Renderer						configurationFadeRenderer;
	
	public List<GameObject>				toDeactivateOnClose;
	public List<GameObject>				toDeactivateOnDimensionHUDClose;
	public List<GameObject>				toDeactivateOnHideDimension;
	public List<GameObject>				toDeactivateOnHideConfiguration;

	private gkAlphaTransition_RendererMaterial	m_oDimensionsFadeTransition;
	private gkAlphaTransition_VertexColor		m_oDimensionsFadeTransition_VertexColor;
	private gkAlphaTransition_TextMeshColor		m_oDimensionsFadeTransition_TextMeshColor;
	private gkAlphaTransition_RendererMaterial	m_oConfigurationFadeTransition;
	private gkAnimationTransition				m_oDimensionsHUD_OpenCloseTransition;
	private gkAnimationTransition				m_oDimensions_OpenCloseTransition;

	/// <summary>
	/// These flags make the show and hide methods replay a fade only on a real change, while the
	/// open and close animations have no such guard and replay on each call.
	/// </summary>
	private bool								m_bDimensionsVisible;
	private bool								m_bConfigurationVisible;

	// LIFECYCLE =====================================================================
	private void Start() {
		m_oDimensionsFadeTransition						= gkAlphaTransition_RendererMaterial.CreateTransition(dimensionsRenderers, false, gameObject);
		m_oDimensionsFadeTransition.InitializeTransition(1f, 0f, 1f, fadeDuration);

		m_oDimensionsFadeTransition_VertexColor			= gkAlphaTransition_VertexColor.CreateTransition(dimensionsVertexColors, gameObject);
		m_oDimensionsFadeTransition_VertexColor.InitializeTransition(1f, 0f, 1f, fadeDuration);

		m_oDimensionsFadeTransition_TextMeshColor		= gkAlphaTransition_TextMeshColor.CreateTransition(dimensionsTextMeshColors, gameObject);
		m_oDimensionsFadeTransition_TextMeshColor.InitializeTransition(1f, 0f, 1f, fadeDuration);

		m_oConfigurationFadeTransition					= gkAlphaTransition_RendererMaterial.CreateTransition(configurationFadeRenderer, false, gameObject);
		// The configuration fade gets the mirrored start and end values of the dimension fades.
		m_oConfigurationFadeTransition.InitializeTransition(0f, 1f, 0f, fadeDuration);

		m_oDimensionsHUD_OpenCloseTransition			= gkAnimationTransition.CreateTransition(gameObject);
		m_oDimensionsHUD_OpenCloseTransition.InitializeTransition(0, fadeDuration, dimensionsHudAnimationComponent);

		m_oDimensions_OpenCloseTransition				= gkAnimationTransition.CreateTransition(gameObject);
		m_oDimensions_OpenCloseTransition.InitializeTransition(0, fadeDuration, dimensionsAnimationComponent);

		// Deactivates all four lists, so the scene starts in line with the false visibility flags.
		OnCloseEnd();
		OnCloseDimensionHUDEnd();
		OnHideDimensionEnd();
		OnHideConfigurationEnd();

		// Subscribed once the transitions exist: a category launched earlier finds the screens in
		// the closed state set above. The static event is released in OnDestroy.
		ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
	}
	private void OnDestroy() {
		ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
	}
	// ------------------------------------------------------------
	private void OnLaunchModeCategory(EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory) {
		// Relies on the declared order of EModeCategory: categories at or after Dimensions keep
		// the dimensions open, only Dimensions opens the HUD and shows them, and categories at or
		// after ComponentsBrowser hide them.
		if (a_eModeCategory == a_ePreviousModeCategory) {
			// Same mode category (just changing the mode)
			return;
		}

		if (a_eModeCategory >= EModeCategory.Dimensions) {
			OpenDimensions();
		}
		else {
			CloseDimensions();
		}

		if (a_eModeCategory == EModeCategory.Dimensions) {
			OpenDimensionsHUD();
			ShowDimensions();
		}
		else {
			// A category ordered after Dimensions but before ComponentsBrowser closes the HUD yet
			// neither shows nor hides the dimensions, so they stay as the previous category left
			// them.
			CloseDimensionsHUD();

			if (a_eModeCategory >= EModeCategory.ComponentsBrowser) {
				HideDimensions();
			}
		}
		

		// Checked separately from the dimension branches, so the configuration fade can run
		// alongside the dimension transitions.
		if (a_eModeCategory == EModeCategory.Configuration) {
			ShowConfiguration();
		}
		else {
			HideConfiguration();
		}
	}
	// ________________________________________________________________________________
	private void OpenDimensions() {
		// The list is activated before the animation plays, so its objects are present for the
		// whole opening.
		OnOpenBegin();
		m_oDimensions_OpenCloseTransition.PlayTransition();
	}
	private void CloseDimensions() {
		m_oDimensions_OpenCloseTransition.PlayTransitionInReverse(OnCloseEnd);
	}
	// ------------------------------------------------------------
	private void OpenDimensionsHUD() {
		OnOpenDimensionHUDBegin();
		m_oDimensionsHUD_OpenCloseTransition.PlayTransition();
	}
	private void CloseDimensionsHUD() {
		m_oDimensionsHUD_OpenCloseTransition.PlayTransitionInReverse(OnCloseDimensionHUDEnd);
	}
	// ------------------------------------------------------------
	private void ShowDimensions() {
		if (!m_bDimensionsVisible) {
			OnShowDimensionBegin();

			m_oDimensionsFadeTransition.PlayTransition();
			m_oDimensionsFadeTransition_VertexColor.PlayTransition();
			m_oDimensionsFadeTransition_TextMeshColor.PlayTransition();

			m_bDimensionsVisible = true;
		}
	}
	private void HideDimensions() {
		if (m_bDimensionsVisible) {
			m_oDimensionsFadeTransition.PlayTransitionInReverse();
			// Only the vertex-colour fade carries the completion callback, so the hide list is
			// deactivated when that fade ends.
			m_oDimensionsFadeTransition_VertexColor.PlayTransitionInReverse(OnHideDimensionEnd);
			m_oDimensionsFadeTransition_TextMeshColor.PlayTransitionInReverse();

			m_bDimensionsVisible = false;
		}
	}
	// ------------------------------------------------------------
	private void ShowConfiguration() {
		if (!m_bConfigurationVisible) {
			OnShowConfigurationBegin();
			m_oConfigurationFadeTransition.PlayTransition();
			m_bConfigurationVisible = true;
		}
	}
	private void HideConfiguration() {
		if (m_bConfigurationVisible) {
			m_oConfigurationFadeTransition.PlayTransitionInReverse(OnHideConfigurationEnd);
			m_bConfigurationVisible = false;
		}
	}
	// ________________________________________________________________________________
	private void Activate(List<GameObject> a_rGameObjects, bool a_bActivate) {
		// Every entry is toggled, so a null list or a null entry throws a NullReferenceException.
		foreach (GameObject oGameObject in a_rGameObjects) {
			oGameObject.SetActive(a_bActivate);
		}
	}
	// ------------------------------------------------------------
	private void InvokeOnCloseDimensionHUDEnd() {
		// Invoke finds its target by method name at run time and calls it after fadeDuration
		// seconds, so these strings must follow any rename, and the CancelInvoke variants drop a
		// pending call of that name on this component.
		Invoke("OnCloseDimensionHUDEnd", fadeDuration);
	}
	private void CancelInvokeOnCloseDimensionHUDEnd() {
		CancelInvoke("OnCloseDimensionHUDEnd");
	}
	private void InvokeOnCloseEnd() {
		Invoke("OnCloseEnd", fadeDuration);
	}
	private void CancelInvokeOnCloseEnd() {
		CancelInvoke("OnCloseEnd");
	}
	// ------------------------------------------------------------
	private void OnCloseDimensionHUDEnd() {
		// Each End handler deactivates a list and the matching Begin handler reactivates it, so a
		// list stays active from a Begin call until the next End call.
		Activate(toDeactivateOnDimensionHUDClose, false);
	}
	private void OnOpenDimensionHUDBegin() {
		Activate(toDeactivateOnDimensionHUDClose, true);
	}
	// ------------------------------------------------------------
	private void OnCloseEnd() {
		Activate(toDeactivateOnClose, false);
	}
	private void OnOpenBegin() {
		Activate(toDeactivateOnClose, true);
	}
	// ------------------------------------------------------------
	private void OnHideDimensionEnd() {
		Activate(toDeactivateOnHideDimension, false);
	}
	private void OnShowDimensionBegin() {
		Activate(toDeactivateOnHideDimension, true);
	}
	// ------------------------------------------------------------
	private void OnHideConfigurationEnd() {
		Activate(toDeactivateOnHideConfiguration, false);
	}
	private void OnShowConfigurationBegin() {
		Activate(toDeactivateOnHideConfiguration, true);
	}
}
