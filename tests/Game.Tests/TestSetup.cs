using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The game keeps its state in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    /// <summary>Saves and settings go to a fresh folder for each run.</summary>
    [ModuleInitializer]
    internal static void Init()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
    }
}

/// <summary>A fresh save and settings folder for each test of the class.</summary>
public abstract class FreshDataFolder : IDisposable
{
    readonly string previousFolder = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected FreshDataFolder()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        Directory.CreateDirectory(folder);
    }

    public virtual void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", previousFolder);
        Directory.Delete(folder, true);
    }
}

static class Cleanup
{
    /// <summary>After a test, back to the title menu as the pause menu's Return to Menu does, whatever screen is left open.</summary>
    internal static void ReturnToMenu()
    {
        if (UnityEngine.Application.loadedLevel != 4) { return; }
        UnityEngine.GameObject.Find("OptionsCanvas").GetComponent<OptionsCanvas>().ReturnToMenu();
        ConsolePlayer.Frames(1);
    }
}
