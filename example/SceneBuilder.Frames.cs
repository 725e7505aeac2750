// The scene's part for the wall frames: the renderer that shows a surface's frames. The builder's
// settings already hold StandardGirtsHeights and the Parameters_* singletons.
public partial class Scene {
  public WallFramesRenderer wallFramesRenderer;
}

public static partial class SceneBuilder {
  private static void BuildFrames(Scene a_oScene) {
    a_oScene.wallFramesRenderer = Add<WallFramesRenderer>("WallFramesRenderer");
  }
}
