using System;
using System.IO;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh game and plays it through player/'s scenes and commands.</summary>
public abstract class Game
{
    protected Game() => Program.Reset();

    /// <summary>Loads the scene, where one is named, runs the commands and returns what the game printed.</summary>
    protected static string Play(string scene, params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        if (scene != null)
            Program.Load(scene);
        foreach (var command in commands)
            Program.Command(command);
        return output.ToString();
    }
}
