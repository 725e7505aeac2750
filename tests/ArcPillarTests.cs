using System.Linq;
using UnityEngine;
using Xunit;

public class ArcPillarTests {
  private static readonly EArcPillarSide[] ms_eSides = { EArcPillarSide.Left, EArcPillarSide.Right };

  /// <summary>
  /// A building 10 wide, eaves at 5, roof at 20 degrees, with the given pitch; its pillars built.
  /// </summary>
  private static BuildingArcPillarMesh Build(TestScene a_oScene, string a_sPitch) {
    a_oScene.Run("building width 10", "building height 5", "building slope 20", "building pitch " + a_sPitch, "pillars");
    return a_oScene.scene.arcPillars;
  }

  private static Vector3 Corner(string a_sPitch, EArcPillarSide a_eSide) {
    if (a_eSide == EArcPillarSide.Left) {
      return new Vector3(0f, 5f, 0f);
    }
    return new Vector3(10f, a_sPitch == "single" ? 5f + 10f * Mathf.Tan(20f * Mathf.Deg2Rad) : 5f, 0f);
  }

  /// <summary>
  /// The roof from the corner into the building: up on both sides of a double pitch, down from the
  /// higher right eave of a single pitch.
  /// </summary>
  private static Vector3 RoofDirection(string a_sPitch, EArcPillarSide a_eSide) {
    float fCos = Mathf.Cos(20f * Mathf.Deg2Rad);
    float fSin = Mathf.Sin(20f * Mathf.Deg2Rad);
    if (a_eSide == EArcPillarSide.Left) {
      return new Vector3(fCos, fSin, 0f);
    }
    return new Vector3(-fCos, a_sPitch == "single" ? -fSin : fSin, 0f);
  }

  private static void AssertClose(Vector3 a_f3Expected, Vector3 a_f3Actual) {
    Assert.True((a_f3Expected - a_f3Actual).magnitude < 1e-4f, "expected " + a_f3Expected + ", got " + a_f3Actual);
  }

  [Fact]
  public void PillarsCommandPrintsGroupsThatFollowTheBuilding() {
    TestScene oScene = new TestScene();
    string[] sLines = oScene.Run("building width 10", "building height 5", "building slope 20", "pillars").Split('\n').Select(s => s.TrimEnd('\r')).ToArray();
    Assert.Equal("left base: BLE 0,0,-0.1 BLI 0,0,-0.1 BRE 0,0,0.1 BRI 0,0,0.1 TLE 0,5,-0.1 TLI 0,5,-0.1 TRE 0,5,0.1 TRI 0,5,0.1", sLines[3]);
    Assert.StartsWith("left bar: BLE ", sLines[4]);
    Assert.StartsWith("right base: BLE 10,0,0.1 ", sLines[5]);
    Assert.Contains(" TLE 10,5,0.1 ", sLines[5]);
    Assert.StartsWith("right bar: BLE ", sLines[6]);

    string sSingle = oScene.Run("building pitch single", "pillars");
    Assert.Contains(" TLE 10,8.64,0.1 ", sSingle);
    Assert.Contains(" TLE 0,5,-0.1 ", sSingle);
  }

  /// <summary>
  /// The bar's Bottom groups make its roof end, the Top groups its pillar end; each end is pushed
  /// past its distance from the corner by half the length the bar's width cuts on its line. The
  /// distances differ so that the two cuts differ.
  /// </summary>
  [Fact]
  public void BarLiesAlongTheRoofAndDownThePillarMirrored() {
    TestScene oScene = new TestScene();
    BuildingArcPillarMesh rPillars = oScene.scene.arcPillars;
    rPillars.dimensions.barTopDistanceFromCorner = 1f;
    rPillars.dimensions.barBottomDistanceFromCorner = 0.5f;
    foreach (string sPitch in new[] { "double", "single" }) {
      Build(oScene, sPitch);
      foreach (EArcPillarSide eSide in ms_eSides) {
        ArcPillarBarMeshCreator rBar = rPillars.GetBarMeshCreator(eSide);
        Vector3 f3Roof = RoofDirection(sPitch, eSide);
        Vector3 f3Bar = (f3Roof - 0.5f * Vector3.down).normalized;
        float fRoofEnd = 1f + 0.05f / Vector3.Cross(f3Roof, f3Bar).magnitude;
        float fPillarEnd = 0.5f + 0.05f / Vector3.Cross(Vector3.down, f3Bar).magnitude;
        // Extern points lie to the back on the left and to the front on the right.
        float fExternZ = eSide == EArcPillarSide.Left ? -0.05f : 0.05f;
        for (EPillarVertexGroup eGroup = 0; eGroup < EPillarVertexGroup.Count; ++eGroup) {
          bool bRoofEnd = eGroup < EPillarVertexGroup.TopLeftExtern;
          bool bExtern = eGroup.ToString().Contains("Left");
          Vector3 f3End = bRoofEnd ? fRoofEnd * f3Roof : fPillarEnd * Vector3.down;
          AssertClose(Corner(sPitch, eSide) + f3End + new Vector3(0f, 0f, bExtern ? fExternZ : -fExternZ), rBar.GetVertexGroupPosition(eGroup));
          AssertClose(bRoofEnd ? f3Roof : Vector3.down, rBar.GetVertexGroupRotation(eGroup) * Vector3.forward);
        }
      }
    }

    // Under a double pitch the right pillar is the left one turned half a turn around the up axis
    // through the building's middle.
    Build(oScene, "double");
    Quaternion qHalfTurn = Quaternion.Euler(0f, 180f, 0f);
    foreach (PillarMeshCreator[] rCreators in new[] {
        new PillarMeshCreator[] { rPillars.GetBarMeshCreator(EArcPillarSide.Left), rPillars.GetBarMeshCreator(EArcPillarSide.Right) },
        new PillarMeshCreator[] { rPillars.GetBaseMeshCreator(EArcPillarSide.Left), rPillars.GetBaseMeshCreator(EArcPillarSide.Right) } }) {
      for (EPillarVertexGroup eGroup = 0; eGroup < EPillarVertexGroup.Count; ++eGroup) {
        Vector3 f3Left = rCreators[0].GetVertexGroupPosition(eGroup);
        AssertClose(new Vector3(10f - f3Left.x, f3Left.y, -f3Left.z), rCreators[1].GetVertexGroupPosition(eGroup));
        Assert.True(Quaternion.Angle(qHalfTurn * rCreators[0].GetVertexGroupRotation(eGroup), rCreators[1].GetVertexGroupRotation(eGroup)) < 0.01f, eGroup.ToString());
      }
    }
  }

  /// <summary>
  /// A base group's x runs across the pillar from extern to intern, into the building. Only the top
  /// intern groups are turned by the slope decrease angle, so that their x follows the roof.
  /// </summary>
  [Fact]
  public void BaseTopInternGroupsCarryTheSlopeDecreaseAngle() {
    TestScene oScene = new TestScene();
    foreach (string sPitch in new[] { "double", "single" }) {
      BuildingArcPillarMesh rPillars = Build(oScene, sPitch);
      foreach (EArcPillarSide eSide in ms_eSides) {
        ArcPillarBaseMeshCreator rBase = rPillars.GetBaseMeshCreator(eSide);
        Vector3 f3Inward = eSide == EArcPillarSide.Left ? Vector3.right : Vector3.left;
        for (EPillarVertexGroup eGroup = 0; eGroup < EPillarVertexGroup.Count; ++eGroup) {
          bool bTopIntern = eGroup == EPillarVertexGroup.TopLeftIntern || eGroup == EPillarVertexGroup.TopRightIntern;
          AssertClose(bTopIntern ? RoofDirection(sPitch, eSide) : f3Inward, rBase.GetVertexGroupRotation(eGroup) * Vector3.right);
        }
        Assert.Equal(Corner(sPitch, eSide).y, rBase.GetVertexGroupPosition(EPillarVertexGroup.TopRightIntern).y, 4);
      }
    }
  }
}
