// Stand-in for the Unity engine (not the engine itself): Debug, logging to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }

        private static void Write(string a_sPrefix, object a_oMessage)
        {
            Console.Error.WriteLine(a_sPrefix + (a_oMessage ?? "Null"));
        }
    }
}
