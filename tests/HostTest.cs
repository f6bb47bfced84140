using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's loop and the scripts' statics are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host's scenes with a fresh settings file and keeps what they print.</summary>
public abstract class HostTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected HostTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
    }

    protected static void run(params string[] commands)
    {
        foreach (string c in commands)
            Program.run(c);
    }

    /// <summary>The screen pixel of a board cell at the game camera's starting place.</summary>
    protected static string cell(int i) => (340 + 150 * (i % 5)) + " " + (660 - 150 * (i / 5));

    protected static T find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static int count(string name) => PlayerLoop.objects.Count(o => o.name == name && o.activeInHierarchy);

    protected int lines(string text) => output.ToString().Split('\n').Count(l => l.Contains(text));

    protected static string board() => new string(newGameController.boardInstance.Select(o => char.ToUpper(o.tag[0])).ToArray());
}
