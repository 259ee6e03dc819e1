using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine with the example's scenes and prefabs, and an empty save.
/// </summary>
public abstract class Play : IDisposable
{
    readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Application.persistentDataPath = saves;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Game.Setup();
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
    }

    // Opens the scene as the example does and lets its first frames run.
    protected static GameManager Start(string scene)
    {
        Host.Play(scene);
        Host.Run(0.1f);
        return GameManager.me;
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
