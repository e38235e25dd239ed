// Test helper: a fresh engine running the start's scenes, saved data in a temporary folder, and the
// start's host for typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    static readonly TextWriter stdout = Console.Out;
    public readonly StringWriter Log = new StringWriter();
    public readonly string DataPath;
    readonly Host host;

    public Play(int seed = 1, string dataPath = null)
    {
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        Console.SetOut(Log);
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Engine.LoadSceneNow(0);
        host = new Host(Log);
    }

    // Runs the commands (one a line) and returns what they printed; fails on a command error or an
    // exception inside the game.
    public string Do(string commands)
    {
        int from = Log.GetStringBuilder().Length;
        foreach (string line in commands.Split('\n')) host.Execute(line);
        string printed = Log.ToString().Substring(from);
        Assert.DoesNotContain("error: ", printed);
        Assert.Empty(Engine.Errors);
        return printed;
    }

    // The object at that path under the UI root (or a root object), active or not.
    public static Transform At(string path)
    {
        string[] parts = path.Split('/', 2);
        foreach (GameObject go in Engine.AllGameObjects())
            if (go.transform.parent == null && go.name == parts[0])
                return parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
        return null;
    }

    public static string Text(string path) => At(path).GetComponent<UILabel>().text;
    public static bool Shown(string path) => At(path).gameObject.activeInHierarchy;

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(stdout);
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }
}
