// A stand-in of Unity's engine for running the UI scripts outside Unity: the player state and the
// console log.
using System;

namespace UnityEngine
{
    public static class Application
    {
        // The host sets it to false to play the editor.
        public static bool isPlaying = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }
}
