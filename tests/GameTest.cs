// Test base: each test starts the game afresh (new profile folder, engine and statics reset) through host/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> statics;
    protected readonly string dataPath;

    protected GameTest()
    {
        Player.Reset();
        RestoreStatics();
        dataPath = Path.Combine(Path.GetTempPath(), "archery-test-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = dataPath;
        Time.timeScale = 1f;
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Player.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }

    /// <summary>Boots the game and plays the given commands; returns what the last `show` printed.</summary>
    protected string Play(params string[] commands)
    {
        string last = "";
        foreach (string c in commands)
        {
            string o = Game.Run(c);
            if (c.StartsWith("show")) last = o;
            else if (o.Length > 0) last = o;
        }
        return last;
    }

    protected void Boot() { Game.Boot(); }

    /// <summary>From launch to the level map.</summary>
    protected static readonly string[] ToMap = { "wait 6", "call ViewStart.OnClickStart", "wait 3", "call ViewHero.OnClickPlay", "wait 3" };

    /// <summary>A tap on the map's block, the stage info's OK and the camera flight.</summary>
    protected static string[] Level(int block) { return new[] { "call LevelBlock[" + block + "].OnClickLevel", "wait 3", "call StageInfo.OnClickOK", "wait 6" }; }

    /// <summary>Press at (1500, 400), drag drag pixels left, release; 260 wins level 1, 120 is too weak.</summary>
    protected static string[] Shot(int drag, float after)
    {
        return new[] { "mouse 1500 400", "call PowerButton.OnPointerDown", "mouse " + (1500 - drag) + " 400", "call PowerButton.OnPointMove",
            "wait 0.5", "call PowerButton.OnPointerUp", "wait " + after.ToString(System.Globalization.CultureInfo.InvariantCulture) };
    }

    protected static string[] Seq(params string[][] parts) { return parts.SelectMany(p => p).ToArray(); }


    /// <summary>Quits and launches the game again on the same profile folder.</summary>
    protected void Relaunch()
    {
        Player.Reset();
        RestoreStatics();
        Application.persistentDataPath = dataPath;
        Boot();
    }

    protected static T One<T>() where T : Component { return (T)Game.Find(typeof(T).Name).First(); }

    /// <summary>Every static field of the game's assembly back to its value at the first test.</summary>
    static void RestoreStatics()
    {
        Assembly game = typeof(Game).Assembly;
        if (statics == null)
        {
            statics = new Dictionary<FieldInfo, object>();
            foreach (Type t in Types(game))
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) statics[f] = Copy(f.GetValue(null));
            return;
        }
        foreach (KeyValuePair<FieldInfo, object> kv in statics) kv.Key.SetValue(null, Copy(kv.Value));
    }

    static IEnumerable<Type> Types(Assembly a)
    {
        HashSet<Type> all = new HashSet<Type>();
        foreach (Type t in a.GetTypes())
        {
            if (t.ContainsGenericParameters) continue;
            for (Type b = t; b != null && b.Assembly == a; b = b.BaseType)
                if (!b.ContainsGenericParameters) all.Add(b);
        }
        return all;
    }

    static object Copy(object v)
    {
        if (v is IList && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
        if (v is IDictionary && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
        return v;
    }
}
