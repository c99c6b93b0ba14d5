using UnityEngine;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world, the scripts' static instances cleared, and the
/// example's menu loaded as the program loads it.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        GameSceneManager.Instance = null;
        RopeManager.instance = null;
        GameWinPointDetector.instance = null;
        GameUIPanel.instance = null;
        RopeCamera.instance = null;
        Example.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Example.Run(command);
    }

    protected static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static GameSceneManager Manager => GameSceneManager.Instance;

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, got {actual}");

    protected static void LoadLevel(int index)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(index);
        Engine.Frame();
    }

    /// <summary>Drags from (x1, y1) on the wall to (x2, y2) and releases.</summary>
    protected static void Shoot(float x1, float y1, float x2, float y2) =>
        Run(FormattableString.Invariant($"down {x1} {y1}"), FormattableString.Invariant($"move {x2} {y2}"), FormattableString.Invariant($"up {x2} {y2}"));
}
