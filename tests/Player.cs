using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh with its own PlayerPrefs file and types commands at it, as a player would.</summary>
public class Player
{
    public Player()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
        Scenes.Register();
        Started = Capture(() => Engine.Start("ChooseBus"));
    }

    /// <summary>What the game printed as it started.</summary>
    public string Started { get; }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        return Capture(() => { foreach (string c in commands) Program.Run(c); });
    }

    static string Capture(Action run)
    {
        TextWriter before = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(before);
        }
        return output.ToString();
    }

    /// <summary>Quits and starts the game again, as the next launch.</summary>
    public void Restart() { Engine.Start("ChooseBus"); }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static int Pref(string key) { return PlayerPrefs.GetInt(key); }
}
