// The start: the engine's part of loading the program's first scene, done on the engine stand-in.
// It creates the scene objects that hold the start-up components, gives them the values the scene
// gives them, and runs the frames until Application.Quit is called or the frames are done.
// Settings: STORYBOARD_DATA is the data folder (Application.DataRoot), STORYBOARD_SERVER the
// server address that InterfaceConstant.HOST points at (default: the server stand-in on this machine).
using System;
using System.Reflection;
using MVCS;
using UnityEngine;

public static class Program
{
    public const string DefaultServer = "http://127.0.0.1:8866/";

    public static int Main(string[] args)
    {
        Boot();
        EngineLoop.Run(args.Length > 0 ? int.Parse(args[0]) : 120);
        if (!Application.IsQuitting)
        {
            Application.Quit();
        }
        return 0;
    }

    /// <summary>
    /// Loads the first scene: the version data, the "Controller" and "Mode" objects under the
    /// scene's root, and the ConfigurationTable with its inspector values (standalone mode).
    /// </summary>
    public static void Boot()
    {
        VersionData versionData = new VersionData();
        versionData.windows32Version = new VersionContent { os = "windows32", versionName = "1.0.0", versionCode = 1 };
        versionData.windows64Version = new VersionContent { os = "windows64", versionName = "1.0.0", versionCode = 1 };
        SceneComponent<VersionMgr>(new GameObject("VersionMgr"), mgr => SetField(mgr, "versionData", versionData));

        GameObject root = new GameObject("loginMvcs");
        new GameObject("Controller").transform.SetParent(root.transform, false);
        root.transform.Find("Controller").gameObject.AddComponent<ControllerManager>();
        GameObject mode = new GameObject("Mode");
        mode.transform.SetParent(root.transform, false);
        mode.AddComponent<ModeManager>();

        SceneComponent<ConfigurationTable>(new GameObject("ConfigurationTable"), table =>
        {
            table.screen = EnumController.IntranetOutsideScreen.Outside;
            table.useType = EnumController.UseType.StandaloneVersion;
        });
        // The scene's address is a fixed one; the setting points it at this machine instead.
        InterfaceConstant.HOST = Environment.GetEnvironmentVariable("STORYBOARD_SERVER") ?? DefaultServer;
    }

    /// <summary>
    /// Adds a component with its serialized values in place before its Awake, as a scene load does.
    /// </summary>
    private static T SceneComponent<T>(GameObject go, Action<T> serialized) where T : Component
    {
        go.SetActive(false);
        T component = go.AddComponent<T>();
        serialized(component);
        go.SetActive(true);
        return component;
    }

    private static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
