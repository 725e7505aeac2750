// The arc pillar meshes: built for the current building, and each vertex group's position printed.
using System.Linq;
using System.Text;

public partial class Commands {
  private void RegisterArcPillarCommands() {
    m_oCommands["pillars"] = a_sArgs => PrintArcPillars();
  }

  /// <summary>
  /// pillars: one line for each pillar's base and bar, each group by its initials (BLE for
  /// BottomLeftExtern) and its position x,y,z in the plane of an end wall.
  /// </summary>
  private void PrintArcPillars() {
    BuildingArcPillarMesh rArcPillars = m_oScene.arcPillars;
    rArcPillars.UpdateMeshes();
    foreach (EArcPillarSide eSide in new[] { EArcPillarSide.Left, EArcPillarSide.Right }) {
      PrintPillarPart(eSide + " base", rArcPillars.GetBaseMeshCreator(eSide));
      PrintPillarPart(eSide + " bar", rArcPillars.GetBarMeshCreator(eSide));
    }
  }

  private void PrintPillarPart(string a_sName, PillarMeshCreator a_rCreator) {
    StringBuilder oLine = new StringBuilder(a_sName.ToLowerInvariant() + ":");
    for (EPillarVertexGroup eGroup = 0; eGroup < EPillarVertexGroup.Count; ++eGroup) {
      UnityEngine.Vector3 f3Position = a_rCreator.GetVertexGroupPosition(eGroup);
      oLine.Append(" " + new string(eGroup.ToString().Where(char.IsUpper).ToArray()) + " " + F(f3Position.x) + "," + F(f3Position.y) + "," + F(f3Position.z));
    }
    m_oOutput.WriteLine(oLine);
  }
}
