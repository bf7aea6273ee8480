// Stand-in for UnityEngine.Application (Unity engine): data paths under one folder, platform, quit, log callback, URLs, screenshots.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        static string root;
        static LogCallback logCallback;
        [ThreadStatic] static bool inLogCallback;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        // The one folder holding every data path: STORYBOARD_DATA, else "<current dir>/run-data".
        public static string DataRoot
        {
            get
            {
                if (root == null)
                {
                    var env = Environment.GetEnvironmentVariable("STORYBOARD_DATA");
                    DataRoot = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "run-data") : env;
                }
                return root;
            }
            set { root = Path.GetFullPath(value).Replace('\\', '/').TrimEnd('/'); }
        }

        public static string dataPath { get { return Folder(DataRoot + "/Data"); } }
        public static string streamingAssetsPath { get { return Folder(dataPath + "/StreamingAssets"); } }
        public static string persistentDataPath { get { return Folder(DataRoot + "/Persistent"); } }

        static readonly HashSet<string> made = new HashSet<string>();

        static string Folder(string path)
        {
            lock (made)
                if (made.Add(path))
                    Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// In this stub, platform is always WindowsPlayer and isEditor is always false, whatever
        /// machine runs the code. Unity reports the real runtime and whether the editor is running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;

        // Set by Quit; EngineLoop.Run stops when it is set.
        public static bool IsQuitting { get; private set; }

        public static void Quit()
        {
            if (IsQuitting)
                return;
            IsQuitting = true;
            foreach (var c in GameObject.AllComponents(false))
            {
                var mb = c as MonoBehaviour;
                if (mb != null && mb.awoken)
                    mb.SendMessageInternal("OnApplicationQuit");
            }
        }

        /// <summary>
        /// Here the URL is only written to the log. Unity's OpenURL opens it with the system's
        /// handler, such as the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        internal static void SendLog(string condition, string stackTrace, LogType type)
        {
            var handler = logCallback;
            if (handler == null || inLogCallback)
                return;
            inLogCallback = true;
            try
            {
                handler(condition, stackTrace ?? "", type);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in log callback: " + e);
            }
            finally
            {
                inLogCallback = false;
            }
        }

        // Nothing is rendered, so the screenshot is a blank image of the screen's size.
        public static void CaptureScreenshot(string filename)
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(filename));
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }
}
