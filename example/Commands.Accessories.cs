// Commands of the accessories: edit a surface, drop or move an accessory through the camera as a
// user's pointer would, and list what the surfaces hold.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Commands {
  private const int mc_iDragSteps = 8;

  private void RegisterAccessoryCommands() {
    m_oCommands["edit"] = a_sArgs => EditSurface(SurfaceArg(a_sArgs, 1));
    m_oCommands["drop"] = DropAccessory;
    m_oCommands["move"] = a_sArgs => MoveAccessory(AccessoryArg(a_sArgs, 1), Float(a_sArgs, 2), Float(a_sArgs, 3));
    m_oCommands["list"] = a_sArgs => ListAccessories();
  }

  private BuildingSurface SurfaceArg(string[] a_sArgs, int a_iIndex) {
    BuildingSurface rSurface = m_oScene.Surface(Enum<ESurface>(a_sArgs, a_iIndex));
    if (rSurface == null) {
      throw new CommandException("the building has no " + a_sArgs[a_iIndex]);
    }
    return rSurface;
  }

  private Accessory AccessoryArg(string[] a_sArgs, int a_iIndex) {
    string sName = Word(a_sArgs, a_iIndex);
    Accessory rAccessory = m_oScene.accessories.FirstOrDefault(rItem => rItem != null && rItem.name == sName);
    if (rAccessory == null) {
      throw new CommandException("no accessory is named '" + sName + "'");
    }
    return rAccessory;
  }

  private BuildingSurface EditedSurface() {
    BuildingSurface rSurface = ModeManager.Instance.EditedSurface;
    if (rSurface == null) {
      throw new CommandException("no surface is edited: edit one first");
    }
    return rSurface;
  }

  /// <summary>
  /// The surface is edited and the view goes to it, its centre (the polygon plane's, at the centre of
  /// the outline's bounds) as the picking point; frames run until the camera is there.
  /// </summary>
  public void EditSurface(BuildingSurface a_rSurface) {
    ModeManager.Instance.BeginSurfaceMode(a_rSurface);
    m_oScene.viewPointController.GoToSurface(a_rSurface, mc_fViewInterpolationTime, a_rSurface.Polygon.polygonXYPlaneTransform.position);
    RunFrames(ViewInterpolationFrames());
    m_oOutput.WriteLine("editing " + a_rSurface.surface);
  }

  /// <summary>
  /// drop TYPE X Y: a new accessory of the type is dragged from its icon to (X, Y) of the edited
  /// surface and released there.
  /// </summary>
  private void DropAccessory(string[] a_sArgs) {
    Accessory rPrefab;
    if (!m_oScene.prefabs.TryGetValue(Word(a_sArgs, 1), out rPrefab)) {
      throw new CommandException("'" + a_sArgs[1] + "' is not one of " + string.Join(", ", m_oScene.prefabs.Keys));
    }
    BuildingSurface rSurface = EditedSurface();
    Vector2 f2Target = new Vector2(Float(a_sArgs, 2), Float(a_sArgs, 3));
    Accessory rAccessory = AccessoryFactory.Instance.CreateAccessory(rPrefab, m_oScene.iconAnchor);
    rAccessory.name = NewName(a_sArgs[1]);
    m_oScene.accessories.Add(rAccessory);
    RunFrames(1);
    Drag(rAccessory, rSurface, f2Target);
  }

  /// <summary>
  /// The type followed by how many of that type were made, this one included (deleted ones count,
  /// so names stay unique).
  /// </summary>
  private string NewName(string a_sType) {
    return a_sType + (m_oScene.accessories.Count(rItem => rItem.accessoryParameters.accessoryID == a_sType) + 1);
  }

  private void MoveAccessory(Accessory a_rAccessory, float a_fX, float a_fY) {
    Drag(a_rAccessory, EditedSurface(), new Vector2(a_fX, a_fY));
  }

  /// <summary>
  /// The pointer presses the accessory where the camera sees it (unless it already holds it), moves
  /// in steps to the point of the surface, and releases it there.
  /// </summary>
  public void Drag(Accessory a_rAccessory, BuildingSurface a_rSurface, Vector2 a_f2Target) {
    Camera rCamera = m_oScene.camera;
    gkDraggingHandle rHandle = a_rAccessory.draggableObject.draggingHandle;
    Vector2 f2From = rCamera.WorldToScreenPoint(a_rAccessory.transform.position);
    Vector2 f2To = rCamera.WorldToScreenPoint(a_rSurface.Origin.TransformPoint(a_f2Target));
    if (!rHandle.IsDragging && !rHandle.Press(f2From)) {
      throw new CommandException(a_rAccessory.name + " cannot be dragged now");
    }
    for (int i = 1; i <= mc_iDragSteps; ++i) {
      rHandle.MoveTo(Vector2.Lerp(f2From, f2To, (float)i / mc_iDragSteps));
      RunFrames(1);
    }
    bool bValid = a_rAccessory.draggingController.surfaceDraggingInfos.IsOnSurface && a_rAccessory.IsPlacementValid(a_rAccessory.draggingController.surfaceDraggingInfos.Surface);
    rHandle.Release();
    RunFrames(1);
    m_oOutput.WriteLine(a_rAccessory.name + ": " + (bValid ? "dropped" : "refused") + ", " + Describe(a_rAccessory));
  }

  private void ListAccessories() {
    foreach (Accessory rAccessory in m_oScene.accessories.Where(rItem => rItem != null)) {
      m_oOutput.WriteLine(rAccessory.name + ": " + Describe(rAccessory));
    }
  }

  private string Describe(Accessory a_rAccessory) {
    if (a_rAccessory.draggableObject.DraggableObjectState != EDraggableObjectState.OnSurface) {
      return a_rAccessory.draggableObject.DraggableObjectState == EDraggableObjectState.OnIcon ? "on its icon" : "dragging";
    }
    Vector3 f3Position = a_rAccessory.transform.localPosition;
    string sText = "on " + string.Join("+", a_rAccessory.Surfaces.Select(rSurface => rSurface.surface.ToString()))
      + " at (" + F(f3Position.x) + ", " + F(f3Position.y) + ") size " + F(a_rAccessory.size.Width) + " x " + F(a_rAccessory.size.Height);
    BuildingSurface rSurface0 = a_rAccessory.Surfaces[0];
    AccessoryDraggingController rController = a_rAccessory.draggingController;
    if (rController.bayDraggingInfos != null && rController.bayDraggingInfos.Bay != null) {
      BuildingSurfaceBay rBay = rController.bayDraggingInfos.Bay;
      sText += ", bay " + rSurface0.Bays.BayList.IndexOf(rBay);
      InterGirtsArea rArea = rController.InterGirtsArea;
      if (rArea != null) {
        sText += ", area " + F(rArea.Bottom) + ".." + F(rArea.Top);
      }
      List<string> oGirts = new List<string>();
      Girts rGirts = WallFrames.Instance.GetGirts(rSurface0, rBay);
      if (rGirts != null) {
        foreach (Girt rGirt in rGirts.GirtList.Where(rGirt => rGirt.AttachedAccessories.Contains(a_rAccessory))) {
          oGirts.Add(F(rGirt.Anchor.Max));
        }
      }
      sText += ", girts [" + string.Join(" ", oGirts) + "]";
    }
    BaysDraggingInfos rBays = a_rAccessory.GetComponent<BaysDraggingInfos>();
    if (rBays != null) {
      List<BuildingSurfaceBay> rBayList = rSurface0.Bays.BayList;
      sText += ", bays [" + string.Join(" ", rBays.Bays.Select(rBay => rBayList.IndexOf(rBay))) + "], areas ["
        + string.Join(" ", rController.interGirtsAreasDraggingInfos.InterGirtsAreaList.Select(rArea => rBayList.IndexOf(rArea.Bay) + ":" + F(rArea.Bottom) + ".." + F(rArea.Top))) + "]";
    }
    return sText + ", " + (a_rAccessory.IsPlacementValid(rSurface0) ? "valid" : "invalid");
  }
}
