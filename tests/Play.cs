using System.Diagnostics;
using UnityEngine;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game through the start's own commands and returns what it printed.
static class Play
{
    public const string Level1 = "send GameManager GetLevelID 1";
    public const string Hitch = "enter Remork Tractor1/AttachPoint";
    public const string Park = "set Remork Transform.position 21,0,50";

    // A first launch, then the commands.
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

    // The program itself, as `dotnet run` starts it, with the commands on its input.
    public static string Start(params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", "Game.dll") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
        using var process = Process.Start(info)!;
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    // Whether an object, or Parent/Child, is active in the hierarchy.
    public static bool Shown(string path)
    {
        var parts = path.Split('/', 2);
        var go = GameObject.Find(parts[0]);
        return go != null && (parts.Length == 1 || go.transform.Find(parts[1])?.gameObject.activeSelf == true);
    }
}
