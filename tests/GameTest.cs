using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine and the game's stats are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the example's scenes, as a player would, and keeps its log.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// The game's static fields (Shoot's stats, the set-up flags) as a new start of the game has them.
    /// </summary>
    static readonly Dictionary<FieldInfo, object> FirstStatics = typeof(Shoot).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

    protected readonly StringWriter Log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(Log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>
    /// A first start at the main menu with no saves; before runs once the scene is built, ahead of its first frame.
    /// </summary>
    protected static void Start(Action before = null, bool offline = false)
    {
        Engine.Offline = offline;
        Restart(() =>
        {
            PlayerPrefs.DeleteAll();
            before?.Invoke();
        });
    }

    /// <summary>
    /// A new start of the game that keeps the saves on disk.
    /// </summary>
    protected static void Restart(Action before = null)
    {
        Engine.Reset();
        foreach (KeyValuePair<FieldInfo, object> first in FirstStatics)
        {
            first.Key.SetValue(null, first.Value);
        }
        Scenes.Boot();
        before?.Invoke();
        Engine.Frame();
    }

    protected static void StartLevel(Action before = null, bool offline = false)
    {
        Start(before, offline);
        Press("StartGame");
        Engine.Wait(0.1f);
    }

    /// <summary>
    /// An active object by name, then its children by name: "Parent/Child".
    /// </summary>
    protected static GameObject Get(string path)
    {
        string[] names = path.Split('/');
        GameObject found = GameObject.Find(names[0]);
        foreach (string name in names.Skip(1))
        {
            found = found.transform.Cast<Transform>().First(t => t.gameObject.name == name).gameObject;
        }
        return found;
    }

    protected static string TextOf(string path)
    {
        return Get(path).GetComponent<Text>().text;
    }

    protected static string StateOf(string path)
    {
        return Get(path).GetComponent<Animator>().state;
    }

    protected static void Press(string name)
    {
        Assert.True(Engine.Press(name), "no active, interactable button " + name);
    }

    /// <summary>
    /// A tap on world point (x, y) of Level1.
    /// </summary>
    protected static void Tap(float x, float y)
    {
        Engine.Tap(960 + 100 * x, 540 + 100 * y);
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static float TimeLeft
    {
        get { return float.Parse(TextOf("GameLogic/tTimer"), System.Globalization.CultureInfo.InvariantCulture); }
    }
}
