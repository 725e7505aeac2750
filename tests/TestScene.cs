using System.IO;
using System.Xml;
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

  public XmlDocument Pricing(params string[] a_sLines) {
    Run(a_sLines);
    XmlDocument oDocument = new XmlDocument();
    oDocument.LoadXml(scene.pricing.GeneratePricing());
    return oDocument;
  }
}
