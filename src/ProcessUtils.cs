using System.Diagnostics;
using System.Threading;

/// <summary>
/// Starts a script or program (the C: drive permission script) on its own thread.
/// </summary>
public static class ProcessUtils
{
    public static void NewThread(string path)
    {
        new Thread(() => Process.Start(path)).Start();
    }
}
