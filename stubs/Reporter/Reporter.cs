// Stand-in for the game's copy of the Unity Logs Viewer "Reporter": counts the logs by type.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    static readonly Dictionary<LogType, int> counts = new Dictionary<LogType, int>();

    public static event Action OnLogAdded;

    // The log viewer's UI is locked, as in a release build.
    public static bool LockedUI { get; } = true;

    // Runs when the Stubs assembly loads, so the logs are counted from the start, as the scene's Reporter would.
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void StartCounting()
    {
        Debug.LogWritten += (message, logType) =>
        {
            lock (counts)
                counts[logType] = (counts.TryGetValue(logType, out int n) ? n : 0) + 1;
            OnLogAdded?.Invoke();
        };
    }

    // The count, or "max+" past max, so the display keeps its width.
    public static string GetLogTypeCount(LogType logType, int max)
    {
        int n;
        lock (counts)
            counts.TryGetValue(logType, out n);
        return n > max ? max + "+" : n.ToString();
    }
}
