using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One shared boot of the program, as the README's start command does it, in a data folder of
/// its own. Every test that runs jobs is in the "program" collection and uses this boot.
/// </summary>
public sealed class ProgramBoot
{
    public static readonly string DataRoot = Path.Combine(Path.GetTempPath(), "storyboard-tests-" + Guid.NewGuid().ToString("N"));

    public ProgramBoot()
    {
        Application.DataRoot = DataRoot;
        Program.Boot();
        EngineLoop.Run(3);
    }
}

[CollectionDefinition("program")]
public class ProgramCollection : ICollectionFixture<ProgramBoot>
{
}
