/*
 * Keeps one scene-wide instance that tracks the current edit mode, mode category, surface being
 * edited and a bays flag, and raises static events when these change. BeginSurfaceMode first ends
 * any surface edit in progress, so one surface's accessories are in editing at a time.
 * EndSurfaceMode acts only in Surface mode. The category starts at Splash.
 */
using UnityEngine;

/// <summary>
/// The current mode category, the surface being edited and bays mode, with the static events the
/// screens listen to.
/// </summary>
public class ModeManager : MonoBehaviour {
  /// <summary>
  /// Set by the first Awake; any later instance destroys its GameObject.
  /// </summary>
  private static ModeManager ms_oInstance;

  public static System.Action onSurfaceModeBegin;
  public static System.Action onSurfaceModeEnd;
  public static System.Action onBaysModeBegin;
  public static System.Action onBaysModeEnd;
  public static System.Action<EModeCategory, EModeCategory> onLaunchModeCategory;

  private EMode m_eMode = EMode.None;
  private EModeCategory m_eModeCategory = EModeCategory.Splash;
  private BuildingSurface m_rEditedSurface;
  private bool m_bBaysMode = false;

  public static ModeManager Instance { get { return ms_oInstance; } }

  public EMode Mode { get { return m_eMode; } }
  public EModeCategory ModeCategory { get { return m_eModeCategory; } }
  public BuildingSurface EditedSurface { get { return m_rEditedSurface; } }
  public bool BaysMode { get { return m_bBaysMode; } }

  /// <summary>
  /// Leaves the surface being edited, if any, then edits the new one.
  /// </summary>
  public void BeginSurfaceMode(BuildingSurface a_rSurface) {
    // Ending first stops the previous surface's editing and fires onSurfaceModeEnd before the new
    // surface's begin event.
    EndSurfaceMode();
    m_rEditedSurface = a_rSurface;
    m_eMode = EMode.Surface;
    // a_rSurface must not be null: it is dereferenced after the mode is already Surface.
    a_rSurface.Accessories.StartSurfaceEditing();
    if (onSurfaceModeBegin != null) {
      onSurfaceModeBegin();
    }
  }

  public void EndSurfaceMode() {
    // This guard makes repeated calls, or calls outside surface editing, do nothing.
    if (m_eMode != EMode.Surface) {
      return;
    }
    m_rEditedSurface.Accessories.StopSurfaceEditing();
    m_rEditedSurface = null;
    m_eMode = EMode.None;
    if (onSurfaceModeEnd != null) {
      onSurfaceModeEnd();
    }
  }

  public void LaunchModeCategory(EModeCategory a_eModeCategory) {
    // No same-value check here, so launching the current category still fires, with both arguments
    // equal.
    EModeCategory ePreviousModeCategory = m_eModeCategory;
    m_eModeCategory = a_eModeCategory;
    if (onLaunchModeCategory != null) {
      onLaunchModeCategory(a_eModeCategory, ePreviousModeCategory);
    }
  }

  public void SetBaysMode(bool a_bBaysMode) {
    // Setting the current value again raises no event.
    if (m_bBaysMode == a_bBaysMode) {
      return;
    }
    m_bBaysMode = a_bBaysMode;
    System.Action rEvent = m_bBaysMode ? onBaysModeBegin : onBaysModeEnd;
    if (rEvent != null) {
      rEvent();
    }
  }

  private void Awake() {
    if (ms_oInstance == null) {
      ms_oInstance = this;
    } else {
      Debug.LogWarning("A singleton can only be instantiated once!");
      Destroy(gameObject);
      return;
    }
  }
}
