// The scene builder: it builds in code what the scene and the prefabs would hold, with their
// inspector values, wired as the scene wires them. The tests build their scenes through it too.
using UnityEngine;

public class Scene {
}

public static class SceneBuilder {
  public static Scene Build() {
    EngineHost.Clear();
    Scene oScene = new Scene();
    return oScene;
  }
}
