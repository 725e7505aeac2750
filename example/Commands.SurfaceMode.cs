// Commands of surface mode: go to a surface at a picking point, open the accessories' tab, leave
// the surface and pan the view. Each prints the toolbar, the tools, the view point and the camera.
using System.Linq;
using UnityEngine;

public partial class Commands {
  private const float mc_fViewInterpolationTime = 0.5f;

  private void RegisterSurfaceModeCommands() {
    m_oCommands["go"] = a_sArgs => GoToSurface(SurfaceArg(a_sArgs, 1), Float(a_sArgs, 2), Float(a_sArgs, 3));
    m_oCommands["tab"] = a_sArgs => { m_oScene.tabContent.OpenTab(); RunFrames(1); PrintSurfaceMode(); };
    m_oCommands["leave"] = a_sArgs => { ModeManager.Instance.EndSurfaceMode(); RunFrames(1); PrintSurfaceMode(); };
    m_oCommands["pan"] = a_sArgs => PanView(Float(a_sArgs, 1), Float(a_sArgs, 2));
  }

  /// <summary>
  /// The surface is edited and the view goes to it, with (X, Y) of the surface, in metres from its
  /// bottom-left corner, as the picking point; frames run until the camera is there.
  /// </summary>
  public void GoToSurface(BuildingSurface a_rSurface, float a_fX, float a_fY) {
    ModeManager.Instance.BeginSurfaceMode(a_rSurface);
    m_oScene.viewPointController.GoToSurface(a_rSurface, mc_fViewInterpolationTime, a_rSurface.Origin.TransformPoint(new Vector2(a_fX, a_fY)));
    RunFrames(ViewInterpolationFrames());
    PrintSurfaceMode();
  }

  /// <summary>
  /// The pointer presses the view at the screen's centre, moves by the offset in pixels in steps and
  /// is released; frames run until the camera has followed.
  /// </summary>
  private void PanView(float a_fX, float a_fY) {
    EditedSurface();
    gkDraggingHandle rHandle = m_oScene.viewPointMover.draggingHandle;
    Vector2 f2From = new Vector2(m_oScene.camera.pixelWidth, m_oScene.camera.pixelHeight) * 0.5f;
    rHandle.Press(f2From);
    for (int i = 1; i <= mc_iDragSteps; ++i) {
      rHandle.MoveTo(f2From + new Vector2(a_fX, a_fY) * ((float)i / mc_iDragSteps));
      RunFrames(1);
    }
    rHandle.Release();
    RunFrames(ViewInterpolationFrames());
    PrintSurfaceMode();
  }

  private int ViewInterpolationFrames() {
    return Mathf.CeilToInt(mc_fViewInterpolationTime / mc_fFrameTime) + 1;
  }

  private void PrintSurfaceMode() {
    BuildingSurface rSurface = ModeManager.Instance.EditedSurface;
    m_oOutput.WriteLine((rSurface == null ? "no surface" : "on " + rSurface.surface) + ", tools " + (m_oScene.accessoryTools.gameObject.activeSelf ? "shown" : "hidden"));
    AccessoryIconsGroups rGroups = m_oScene.iconsGroups;
    if (rGroups.gameObject.activeInHierarchy) {
      string sGroups = string.Concat(rGroups.GetComponentsInChildren<AccessoryIconsGroup>().Select(rGroup => " " + rGroup.name + " at " + F(rGroup.transform.localPosition.x)
        + " (" + string.Join(" ", rGroup.GetComponentsInChildren<Accessory>().Select(rIcon => rIcon.name)) + ")"));
      m_oOutput.WriteLine("toolbar at " + F(rGroups.transform.localPosition.x + 0f) + ", size " + F(rGroups.GroupsSize) + ":" + (sGroups == "" ? " no group" : sGroups));
    } else {
      m_oOutput.WriteLine("toolbar hidden");
    }
    m_oOutput.WriteLine("view point " + Pose(m_oScene.viewPointController.surfaceCameraViewPoint.transform));
    m_oOutput.WriteLine("camera " + Pose(m_oScene.camera.transform));
  }

  /// <summary>
  /// Adding 0 turns a -0 into 0.
  /// </summary>
  private static string Pose(Transform a_rTransform) {
    Vector3 f3Position = a_rTransform.position + Vector3.zero;
    Vector3 f3Angles = a_rTransform.rotation.eulerAngles + Vector3.zero;
    return "(" + F(f3Position.x) + ", " + F(f3Position.y) + ", " + F(f3Position.z) + ") turned (" + F(f3Angles.x) + ", " + F(f3Angles.y) + ", " + F(f3Angles.z) + ")";
  }
}
