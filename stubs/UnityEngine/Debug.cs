// Stand-in for UnityEngine.Debug (Unity engine): writes to the console and hands each message to Application's log callback.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(object message, LogType type, string stackTrace = "")
        {
            var text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.SendLog(text, stackTrace, type);
        }

        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args), LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error, Environment.StackTrace); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
            Application.SendLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        // Nothing is drawn.
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
