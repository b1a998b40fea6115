using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Shared test helpers: one data folder, a first start, a restart, waiting for the game.
/// </summary>
public static class TestGame
{
    // LocalSaveData reads Application.persistentDataPath once per process (its static constructor), so every
    // test uses this one GAME_DATA_DIR, fixed before any test runs, and a first start empties it.
    public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    [ModuleInitializer]
    internal static void FixDataDir()
    {
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        RuntimeHelpers.RunClassConstructor(typeof(LocalSaveData).TypeHandle);
    }

    /// <summary>A first start: no saved data, no settings, then the boot scene.</summary>
    public static void NewGame()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        foreach (string file in Directory.GetFiles(DataDir)) File.Delete(file);
        Host.Boot();
    }

    /// <summary>The next start, with what the last one saved.</summary>
    public static void Restart()
    {
        Host.Boot();
    }

    public static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    /// <summary>Runs frames until done, at most the given seconds.</summary>
    public static void WaitUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Step();
        Assert.True(done(), "not reached within " + seconds + " s; screen: " + Host.Show());
    }
}
