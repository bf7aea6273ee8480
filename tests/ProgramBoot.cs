using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One shared boot of the program, as the README's start command does it, in a data folder of
/// its own, with the server stand-in on a free port of this machine as the server setting. Every
/// test that runs jobs is in the "program" collection and uses this boot.
/// </summary>
public sealed class ProgramBoot : IDisposable
{
    public static readonly string DataRoot = Path.Combine(Path.GetTempPath(), "storyboard-tests-" + Guid.NewGuid().ToString("N"));

    public static StoryboardServer.Server Server { get; private set; }

    public ProgramBoot()
    {
        Server = new StoryboardServer.Server(Path.Combine(DataRoot, "server"));
        Server.Start(0);
        Environment.SetEnvironmentVariable("STORYBOARD_SERVER", Server.BaseUrl);
        Application.DataRoot = DataRoot;
        Program.Boot();
        EngineLoop.Run(3);
    }

    /// <summary>
    /// Steps frames until the condition holds (a server reply, a coroutine's end), at most the given frames.
    /// </summary>
    public static void RunUntil(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineLoop.Step();
            System.Threading.Thread.Sleep(2);
        }
        Assert.True(done(), "the program did not get there in " + frames + " frames");
    }

    /// <summary>
    /// The user presses the keys together (they are down on the next frame) and lets them go on the frame after.
    /// </summary>
    public static void Tap(params KeyCode[] keys)
    {
        foreach (KeyCode k in keys)
            Input.PressKey(k);
        EngineLoop.Step();
        foreach (KeyCode k in keys)
            Input.ReleaseKey(k);
        EngineLoop.Step();
    }

    /// <summary>
    /// Gives a panel a named child (made on the way, as RectTransforms) with the components its code
    /// looks up, where the scene would hold them; a component already there is not added twice.
    /// </summary>
    public static Transform Ui(Transform node, string path, params Type[] components)
    {
        foreach (string name in path.Split('/'))
        {
            Transform child = node.Find(name);
            if (child == null)
            {
                child = new GameObject(name, typeof(RectTransform)).transform;
                child.SetParent(node, false);
            }
            node = child;
        }
        foreach (Type t in components)
        {
            if (!Array.Exists(node.GetComponents<Component>(), c => t.IsInstanceOfType(c)))
            {
                node.gameObject.AddComponent(t);
            }
        }
        return node;
    }

    public void Dispose()
    {
        Server.Stop();
    }
}

[CollectionDefinition("program")]
public class ProgramCollection : ICollectionFixture<ProgramBoot>
{
}
