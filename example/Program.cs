// The start: the engine's part of loading the program's first scene, done on the engine stand-in.
// It creates the scene objects that hold the start-up components, gives them the values the scene
// gives them, and runs the frames until Application.Quit is called or the frames are done.
// Settings: STORYBOARD_DATA is the data folder (Application.DataRoot), STORYBOARD_SERVER the
// server address that InterfaceConstant.HOST points at (default: the server stand-in on this machine),
// STORYBOARD_USE_TYPE the scene's use type (Online shows the login window; default StandaloneVersion).
using System;
using System.IO;
using System.Linq;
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
    /// Loads the first scene: the version data, the scene skeleton (scene.txt beside this program)
    /// under its root "loginMvcs", and the ConfigurationTable with its inspector values (the use type
    /// from its setting, the A version). The table comes after the scene, so ViewManager.Start has filled its panel table when
    /// ConfigurationTable.Start shows the ReadyPanel.
    /// </summary>
    public static void Boot()
    {
        // The installed program ships its CatchFile folder beside the data folder; the databases live there,
        // and the unpacked asset bundles in Versions/Decompression (read when a project file is opened).
        Directory.CreateDirectory(Constant.CATCHPATH_DB);
        Directory.CreateDirectory(Constant.CATCHPATH_DECOMPRESSION);
        // The master database (clothing, actions, ...) ships with the installed program: master.sql beside this program.
        if (!File.Exists(Constant.CATCH_DBMASTER))
        {
            using (var db = new Mono.Data.Sqlite.SqliteConnection("data source=" + Constant.CATCH_DBMASTER))
            using (var command = db.CreateCommand())
            {
                db.Open();
                command.CommandText = File.ReadAllText(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Program).Assembly.CodeBase).LocalPath), "master.sql"));
                command.ExecuteNonQuery();
            }
        }
        VersionData versionData = new VersionData();
        versionData.windows32Version = new VersionContent { os = "windows32", versionName = "1.0.0", versionCode = 1 };
        versionData.windows64Version = new VersionContent { os = "windows64", versionName = "1.0.0", versionCode = 1 };
        SceneComponent<VersionMgr>(new GameObject("VersionMgr"), mgr => SetField(mgr, "versionData", versionData));

        LoadScene("loginMvcs", Path.Combine(Path.GetDirectoryName(new Uri(typeof(Program).Assembly.CodeBase).LocalPath), "scene.txt"));

        SceneComponent<ConfigurationTable>(new GameObject("ConfigurationTable"), table =>
        {
            table.screen = EnumController.IntranetOutsideScreen.Outside;
            table.useType = (EnumController.UseType)Enum.Parse(typeof(EnumController.UseType), Environment.GetEnvironmentVariable("STORYBOARD_USE_TYPE") ?? "StandaloneVersion");
            table.isABVersions = true;
        });
        // The scene's address is a fixed one; the setting points it at this machine instead.
        InterfaceConstant.HOST = Environment.GetEnvironmentVariable("STORYBOARD_SERVER") ?? DefaultServer;
    }

    /// <summary>
    /// Builds a scene skeleton from a text file under a new inactive root, then activates the root,
    /// so every Awake runs once the whole tree exists, as a scene load does. One object a line:
    /// `path : Component, Component` (path under the root, classes by simple or full name, `#Tag`
    /// sets the tag); a leading `-` leaves the object inactive; a line starting `#` is a comment.
    /// Missing parents are made plain; every object under "View" (the UI) has a RectTransform.
    /// </summary>
    public static GameObject LoadScene(string rootName, string file)
    {
        Type[] types = typeof(ViewManager).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
            .Where(t => typeof(Component).IsAssignableFrom(t)).ToArray();
        GameObject root = new GameObject(rootName);
        root.SetActive(false);
        foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
        {
            string[] parts = line.TrimStart('-').Split(':');
            string[] names = parts[0].Trim().Split('/');
            Transform node = root.transform;
            foreach (string name in names)
            {
                Transform child = node.Find(name);
                if (child == null)
                {
                    child = (names[0] == "View" ? new GameObject(name, typeof(RectTransform)) : new GameObject(name)).transform;
                    child.SetParent(node, false);
                }
                node = child;
            }
            foreach (string n in parts.Length > 1 ? parts[1].Split(',').Select(c => c.Trim()) : Enumerable.Empty<string>())
            {
                if (n.StartsWith("#"))
                {
                    node.gameObject.tag = n.Substring(1);
                }
                else
                {
                    node.gameObject.AddComponent(types.FirstOrDefault(t => t.FullName == n) ?? types.Single(t => t.Name == n));
                }
            }
            node.gameObject.SetActive(!line.StartsWith("-"));
        }
        root.SetActive(true);
        return root;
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
