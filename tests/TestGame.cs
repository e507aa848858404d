using System;
using System.Collections;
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

    /// <summary>The clock of the game's lives, fuel and offer timers, plusSeconds from now: seconds since DateTime.MinValue.</summary>
    public static string Now(double plusSeconds) => (DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds + plusSeconds).ToString();

    /// <summary>Starts again on the same PlayerPrefs; prefs ("setpref" lines) are applied before the start.</summary>
    public void Restart(params string[] prefs)
    {
        EngineHost.TweenUpdate = null;
        foreach (var saved in Statics) Restore(saved.Key, saved.Value);
        Output.Clear();
        Runner = new ScriptRunner(Output.Add);
        EngineHost.Reset();
        foreach (string line in prefs) Runner.RunLine("setpref " + line);
        Runner.Start();
    }

    // .NET runs a static constructor once only, so the static fields of the game and of the asset
    // replacements are saved as they stand before any test, and put back at every start.
    static readonly Dictionary<FieldInfo, object> Statics = SaveStatics();

    static Dictionary<FieldInfo, object> SaveStatics()
    {
        var saved = new Dictionary<FieldInfo, object>();
        var types = typeof(Main).Assembly.GetTypes().Concat(typeof(Scenes).Assembly.GetTypes())
            .Concat(typeof(EngineHost).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")));
        foreach (Type type in types.Where(t => !t.IsGenericTypeDefinition))
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral)
                {
                    object value = field.GetValue(null);
                    saved[field] = value is ICollection items ? new Items(value.GetType(), items) : value;
                }
        }
        return saved;
    }

    /// <summary>A collection's type and items as they stood at the start.</summary>
    class Items : List<object>
    {
        public readonly Type Type;
        public Items(Type type, ICollection items)
        {
            Type = type;
            if (items is IDictionary map)
                for (IDictionaryEnumerator entry = map.GetEnumerator(); entry.MoveNext();) Add(entry.Entry);
            else
                AddRange(items.Cast<object>());
        }
    }

    static void Restore(FieldInfo field, object saved)
    {
        if (!(saved is Items items))
        {
            if (!field.IsInitOnly) field.SetValue(null, saved);
            return;
        }
        if (items.Type.IsArray)
        {
            Array array = field.IsInitOnly ? (Array)field.GetValue(null) : Array.CreateInstance(items.Type.GetElementType(), items.Count);
            Array.Copy(items.ToArray(), array, items.Count);
            if (!field.IsInitOnly) field.SetValue(null, array);
            return;
        }
        object value = field.GetValue(null);
        if (value == null) field.SetValue(null, value = Activator.CreateInstance(items.Type));
        value.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(value, null);
        foreach (object item in items)
        {
            if (value is IDictionary map) map.Add(((DictionaryEntry)item).Key, ((DictionaryEntry)item).Value);
            else value.GetType().GetMethod("Add", new[] { item.GetType() })?.Invoke(value, new[] { item });
        }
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
