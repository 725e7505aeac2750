// How an accessory is drawn: its renderers by drag state, its hole, its frame mesh by size; and the
// window row prefab, a window whose elements are laid out by its count and spacing.
using UnityEngine;

public static partial class SceneBuilder {
  private static void BuildWindowRows(Scene a_oScene) {
    Add<Parameters_WindowRow>("Parameters_WindowRow");
    Parameters_Accessories.Instance.accessoriesParameters.Add(AccessoryType("windowrow", 1.2f, 6f, 0.6f, 2f));
    Transform rPrefabs = a_oScene.prefabs["window"].transform.parent;

    // The element prefab: its own size, and a frame following it.
    GameObject oElement = new GameObject("windowrowelement");
    oElement.transform.parent = rPrefabs;
    WindowRowRendererElement rElement = oElement.AddComponent<WindowRowRendererElement>();
    rElement.accessorySize = oElement.AddComponent<AccessorySize>();
    rElement.accessoryRenderer = oElement.AddComponent<AccessoryRenderer>();
    AddFrame(oElement.transform, rElement.accessorySize);

    Accessory rRow = BuildWindow(a_oScene, rPrefabs);
    rRow.name = rRow.accessoryParameters.accessoryID = "windowrow";
    rRow.size.Size = new Vector2(3f, 1f);
    // The renderer subscribes before the parameters raise their first change.
    WindowRowRenderer rRenderer = rRow.gameObject.AddComponent<WindowRowRenderer>();
    rRenderer.accessoryRenderer = rRow.GetComponentInChildren<AccessoryRenderer>(true);
    rRenderer.windowRowRendererElementPrefab = rElement;
    rRow.gameObject.AddComponent<WindowRowParameters>().simpleWindowAccessoryID = "window";
    a_oScene.prefabs["windowrow"] = rRow;
  }

  private static void AddRendering(Accessory a_rAccessory) {
    GameObject oRenderer = new GameObject("Renderer");
    oRenderer.transform.parent = a_rAccessory.transform;
    AccessoryRenderer rRenderer = oRenderer.AddComponent<AccessoryRenderer>();
    rRenderer.accessory = a_rAccessory;

    GameObject oHole = new GameObject("Hole");
    oHole.transform.parent = oRenderer.transform;
    oHole.layer = LayerMask.NameToLayer("Exterior");
    oHole.AddComponent<MeshFilter>().sharedMesh = Model(new Vector3(-0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(0.5f, -0.5f, 0f));
    ScaleToMatchAccessorySize rScale = oHole.AddComponent<ScaleToMatchAccessorySize>();
    rScale.accessoryRenderer = rRenderer;

    AccessoryDraggingModeVisibility rVisibility = oRenderer.AddComponent<AccessoryDraggingModeVisibility>();
    rVisibility.accessoryRenderer = rRenderer;
    rVisibility.renderers = new Renderer[] { AddFrame(oRenderer.transform, a_rAccessory.size) };
    ExteriorHoleDraggingModeActivity rHoles = oRenderer.AddComponent<ExteriorHoleDraggingModeActivity>();
    rHoles.accessoryRenderer = rRenderer;
    rHoles.renderers = new Renderer[] { oHole.AddComponent<MeshRenderer>() };
  }

  /// <summary>
  /// The frame's model, its outer and inner corners, lies in the XZ plane, turned so that its z
  /// goes up the surface.
  /// </summary>
  private static MeshRenderer AddFrame(Transform a_rParent, AccessorySize a_rSize) {
    GameObject oFrame = new GameObject("Frame");
    oFrame.transform.parent = a_rParent;
    oFrame.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
    oFrame.AddComponent<MeshFilter>().sharedMesh = Model(new Vector3(-0.5f, 0f, -0.5f), new Vector3(-0.45f, 0f, -0.45f), new Vector3(-0.5f, 0f, 0.5f), new Vector3(-0.45f, 0f, 0.45f),
      new Vector3(0.5f, 0f, 0.5f), new Vector3(0.45f, 0f, 0.45f), new Vector3(0.5f, 0f, -0.5f), new Vector3(0.45f, 0f, -0.45f));
    oFrame.AddComponent<gkVertexColor>();
    oFrame.AddComponent<AccessoryScalableCornersMesh>().accessorySize = a_rSize;
    return oFrame.AddComponent<MeshRenderer>();
  }

  // A blank placeholder model: its vertices only.
  private static Mesh Model(params Vector3[] a_f3Vertices) {
    Mesh oModel = new Mesh();
    oModel.vertices = a_f3Vertices;
    return oModel;
  }
}
