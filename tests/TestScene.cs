using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the start's scene and runs the start's commands on it, as the program does.
/// </summary>
public class TestScene {
  public readonly Scene scene = SceneBuilder.Build();
  private readonly StringWriter m_oOutput = new StringWriter();
  private readonly Commands m_oCommands;

  public TestScene() {
    m_oCommands = new Commands(scene, m_oOutput);
  }

  /// <summary>
  /// Runs each line as a command and returns what they printed.
  /// </summary>
  public string Run(params string[] a_sLines) {
    m_oOutput.GetStringBuilder().Clear();
    foreach (string sLine in a_sLines) {
      m_oCommands.Run(sLine);
    }
    return m_oOutput.ToString();
  }

  public static void AssertAt(float a_fX, float a_fY, Accessory a_rAccessory) {
    Assert.Equal(a_fX, a_rAccessory.transform.localPosition.x, 2);
    Assert.Equal(a_fY, a_rAccessory.transform.localPosition.y, 2);
  }

  public Accessory Named(string a_sName) {
    return scene.accessories.Single(rAccessory => rAccessory != null && rAccessory.name == a_sName);
  }

  /// <summary>
  /// A new accessory of the type held at the pointer over (X, Y) of the edited surface, not released.
  /// </summary>
  public Accessory Hold(string a_sType, float a_fX, float a_fY) {
    Accessory rAccessory = AccessoryFactory.Instance.CreateAccessory(scene.prefabs[a_sType], scene.iconAnchor);
    EngineHost.RunFrame(0.03f);
    MoveHeld(rAccessory, a_fX, a_fY, true);
    return rAccessory;
  }

  public void MoveHeld(Accessory a_rAccessory, float a_fX, float a_fY, bool a_bPress = false) {
    Camera rCamera = scene.camera;
    gkDraggingHandle rHandle = a_rAccessory.draggableObject.draggingHandle;
    if (a_bPress) {
      rHandle.Press(rCamera.WorldToScreenPoint(a_rAccessory.transform.position));
    }
    rHandle.MoveTo(rCamera.WorldToScreenPoint(ModeManager.Instance.EditedSurface.Origin.TransformPoint(new Vector2(a_fX, a_fY))));
    for (int i = 0; i < 3; ++i) {
      EngineHost.RunFrame(0.03f);
    }
  }

  public XmlDocument Pricing(params string[] a_sLines) {
    Run(a_sLines);
    XmlDocument oDocument = new XmlDocument();
    oDocument.LoadXml(scene.pricing.GeneratePricing());
    return oDocument;
  }
}
