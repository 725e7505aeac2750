// The arc pillar meshes of the building.

public partial class Scene {
  public BuildingArcPillarMesh arcPillars;
}

public static partial class SceneBuilder {
  private static void BuildArcPillars(Scene a_oScene) {
    a_oScene.arcPillars = Add<BuildingArcPillarMesh>("BuildingArcPillarMesh");
  }
}
