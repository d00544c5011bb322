using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean world, empty PlayerPrefs and the game's statics as a fresh start has them.</summary>
public abstract class World : IDisposable
{
    protected readonly List<string> log = new List<string>();
    readonly Action<string, string, LogType> sink;

    protected World()
    {
        Fresh();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", GetType().Name);
        PlayerPrefs.DeleteAll();
        sink = (message, stack, type) => log.Add(type == LogType.Error ? "error: " + message : message);
        Application.logMessageReceived += sink;
    }

    /// <summary>A new run of the program: the world and the statics go, PlayerPrefs stay on disk.</summary>
    protected static void Fresh()
    {
        Player.Reset();
        Application.persistentDataPath = Application.persistentDataPath;
        GameManeger.win = GameManeger.loose = GameManeger.half = GameManeger.canChekLevel = false;
        GameManeger.turnOnTest = true;
        ConnectPointsWithCubeMesh.isDraging = ConnectPointsWithCubeMesh.totalDrag = false;
        ConnectPointsWithCubeMesh.canTransferTag = true;
        LevelsManeger.musicGameIsReducing = false;
        AppManeger.started = AdadPlugin.adadInitialized = false;
        AdadPlugin.adadUnityObject = AdadPlugin.activity = null;
        AdadPlugin.pluginClass = null;
        foreach (FieldInfo f in typeof(Soomla.Store.StoreEvents).GetFields()) f.SetValue(null, null);
        Soomla.Store.StoreInventory.Paid = false;
        Scenes.Register();
    }

    public void Dispose() => Application.logMessageReceived -= sink;

    /// <summary>Starts the game in its main menu, as the start does.</summary>
    protected static void StartGame()
    {
        Player.LoadScene("MainMenu");
        Player.Frame();
    }

    protected static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no active " + name);
    protected static void Tap(string name) => Player.Tap(Find(name));
    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    /// <summary>Presses at the first point, moves through the others and releases, as a finger would.</summary>
    protected static void Wire(params float[] xy)
    {
        Player.Press(new Vector3(xy[0], xy[1]));
        for (int i = 2; i < xy.Length; i += 2) Player.MoveTo(new Vector3(xy[i], xy[i + 1]));
        Player.Release();
    }
}
