// Drives the game the way the start does: the start's own scene composition and commands, on a fresh save folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
    public static readonly StringBuilder Log = new StringBuilder();
    static List<(FieldInfo field, object value)> statics;

    /// The game's static fields as a fresh program has them (each test is a new start of the program).
    static void FreshStatics()
    {
        if (statics == null)
        {
            statics = new List<(FieldInfo, object)>();
            foreach (var t in typeof(Menu).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, Copy(f.GetValue(null))));
            }
        }
        foreach (var (f, v) in statics) f.SetValue(null, Copy(v));
    }
    static object Copy(object v)
    {
        if (v is Array a) return a.Clone();
        if (v is IList l && v.GetType().IsGenericType) { var c = (IList)Activator.CreateInstance(v.GetType()); foreach (var i in l) c.Add(i); return c; }
        return v;
    }

    /// A first run of the game on an empty save folder (or the same folder again, for a later run).
    public static string Boot(string dataDir = null)
    {
        dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Engine.DataPath = dataDir;
        Log.Clear();
        Engine.Output = s => Log.AppendLine(s);
        UnityEngine.Random.HostSeed(1);
        FreshStatics();
        Scenes.Open();
        return dataDir;
    }

    /// Runs command lines as a player types them into the start.
    public static void Do(params string[] lines) { foreach (var l in lines) Commands.Run(l); }

    public static string Screen() { return Commands.Show(); }
    /// The menu screen that show names in front.
    public static string Front { get { return Screen().Split('\n').Single(l => l.StartsWith("front: ")).Substring(7); } }

    /// The live (active) component of a type.
    public static T Live<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// Plays from the menu into a run of "Main" (the PLAY button, its transition clip, the load).
    public static void PlayHard()
    {
        Do("call UiButtons3D.PlayGame", "wait 3");
    }
}
