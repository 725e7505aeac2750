// Stand-in for the Unity engine (not the engine itself): Time, the game clock advanced by the host's frames.
namespace UnityEngine
{
    public static class Time
    {
        internal static double ms_dTime = 0.0;
        private static float ms_fDeltaTime = 0f;

        public static float deltaTime { get { return ms_fDeltaTime; } }

        internal static void Advance(float a_fDeltaTime)
        {
            ms_fDeltaTime = a_fDeltaTime;
            ms_dTime += a_fDeltaTime;
        }

        internal static void Reset()
        {
            ms_dTime = 0.0;
            ms_fDeltaTime = 0f;
        }
    }
}
