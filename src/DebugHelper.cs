using System;

/// <summary>
/// Passes log calls on to UnityEngine.Debug.
/// </summary>
internal static class DebugHelper
{
    public static void LogException(Exception exception)
    {
        UnityEngine.Debug.LogException(exception);
    }

    public static void LogWarning(string message)
    {
        UnityEngine.Debug.LogWarning(message);
    }
}
