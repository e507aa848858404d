using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and the game keep static state, as a Unity player does: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the program, as the example host runs it, with its own PlayerPrefs file.
/// Restart() starts the program again on the same PlayerPrefs, as a user reopening the game.
/// </summary>
public class TestGame
{
    public readonly List<string> Output = new List<string>();
    public ScriptRunner Runner;

    public TestGame(params string[] prefs)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json"));
        Restart(prefs);
    }

    /// <summary>Starts again on the same PlayerPrefs; prefs ("setpref" lines) are applied before the start.</summary>
    public void Restart(params string[] prefs)
    {
        EngineHost.TweenUpdate = null;
        foreach (Type type in typeof(Main).Assembly.GetTypes().Concat(typeof(EngineHost).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine"))))
            ResetStatics(type);
        Output.Clear();
        Runner = new ScriptRunner(Output.Add);
        EngineHost.Reset();
        foreach (string line in prefs) Runner.RunLine("setpref " + line);
        Runner.Start();
    }

    static void ResetStatics(Type type)
    {
        if (type.IsGenericTypeDefinition) return;
        foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
        type.TypeInitializer?.Invoke(null, null);
    }

    public TestGame Run(params string[] lines)
    {
        foreach (string line in lines) Runner.RunLine(line);
        return this;
    }

    public string Text => string.Join("\n", Output);

    public GameObject Find(string path) => GameObject.Find(path);

    public GameDataEditor.GDEUserDataData User => Main.Sington().GetUserData();
}
