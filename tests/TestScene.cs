using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The start scene, built once as the host's part builds it and shared by every test, since the
/// game's singletons keep the first instance. Data goes to a fresh temporary folder.
/// </summary>
static class TestScene
{
    static bool built;

    public static void Ensure()
    {
        if (built)
            return;
        built = true;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        new GameObject("Engine001").AddComponent<Engine001>();
        new GameObject("VelnetraSDK").AddComponent<VelnetraSDK>();
        GameObject sound = new GameObject("SoundHelper");
        Child<AudioSource>(sound.transform, "sourceAudio");
        sound.AddComponent<SoundHelper>();
        new GameObject("ResHelper").AddComponent<ResHelper>();
        Run(0.1f);
    }

    public static T Child<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>Runs frames of 0.1 s for that much game time.</summary>
    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.1f); i++)
            EngineHost.RunFrame(0.1f);
    }

    /// <summary>Runs frames, with a short real pause each, until the condition holds.</summary>
    public static bool RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            EngineHost.RunFrame(0.01f);
            System.Threading.Thread.Sleep(10);
        }
        return done();
    }
}
