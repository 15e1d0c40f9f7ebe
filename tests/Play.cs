using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine, a clean profile in its own folder and a seeded Random, and
/// plays the example host's scenes with its commands.
/// </summary>
public abstract class Play : IDisposable
{
    readonly string _folder = Directory.CreateTempSubdirectory("nightwatch").FullName;

    protected Play()
    {
        Host.Reset();
        Application.persistentDataPath = _folder;
        UnityEngine.Random.InitState(7);
    }

    public void Dispose() { Directory.Delete(_folder, true); }

    protected static Profile profile { get { return MApplication.instance.profile; } }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Player.Do(line);
    }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    protected static string SpriteOf(string name) { return Find<SpriteRenderer>(name).sprite.name; }

    protected static string Text(string name) { return Find<tk2dTextMesh>(name).text; }

    protected static GameObject[] Named(string name) { return Host.Live().Where(g => g.name == name).ToArray(); }

    /// <summary>Runs frames until the condition holds, at most that many seconds.</summary>
    protected static bool WaitUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += Player.Frame) Host.Step(Player.Frame);
        return condition();
    }

    /// <summary>What the game prints while it plays.</summary>
    protected static string Printed(Action play)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { play(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }
}
