// Stand-in for the Unity engine (not the engine itself): Application, only whether the program is playing.
namespace UnityEngine
{
    public static class Application
    {
        // Always true here: the host is the running player.
        public static bool isPlaying { get { return true; } }
    }
}
