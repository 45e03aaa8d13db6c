using UnityEngine;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs typed commands through the start, as `dotnet run` does, and returns what it printed.
static class Play
{
    public static string Launch(params string[] commands)
    {
        PlayerPrefs.DeleteAll();
        var output = new StringWriter();
        Console.SetOut(output);
        Scene.Load();
        foreach (var command in commands) Program.Run(command);
        return output.ToString();
    }

    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var command in commands) Program.Run(command);
        return output.ToString();
    }
}
