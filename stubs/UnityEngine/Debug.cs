// Stand-in for the engine's Debug log: every message goes to standard error (standard output is the game's screen).
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        // Raised for every message written, with its type (the Reporter stand-in counts these).
        internal static event Action<string, LogType> LogWritten;

        static void Write(LogType type, string message)
        {
            Console.Error.WriteLine(type == LogType.Log ? message : type + ": " + message);
            LogWritten?.Invoke(message, type);
        }

        public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null");
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString() ?? "Null");
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null");
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.ToString());
    }
}
