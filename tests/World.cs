using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean world, empty PlayerPrefs and the game's statics as a fresh start has them.</summary>
public abstract class World : IDisposable
{
    protected readonly List<string> log = new List<string>();
    readonly Action<string, string, LogType> sink;

    protected World()
    {
        Player.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", GetType().Name);
        PlayerPrefs.DeleteAll();
        GameManeger.win = GameManeger.loose = GameManeger.half = GameManeger.canChekLevel = false;
        GameManeger.turnOnTest = true;
        ConnectPointsWithCubeMesh.isDraging = ConnectPointsWithCubeMesh.totalDrag = false;
        ConnectPointsWithCubeMesh.canTransferTag = true;
        LevelsManeger.musicGameIsReducing = false;
        AdadPlugin.adadInitialized = false;
        Soomla.Store.StoreInventory.Paid = false;
        sink = (message, stack, type) => log.Add(type == LogType.Error ? "error: " + message : message);
        Application.logMessageReceived += sink;
        Scenes.Register();
    }

    public void Dispose() => Application.logMessageReceived -= sink;

    protected static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no active " + name);
    protected static void Tap(string name) => Player.Tap(Find(name));
    protected static void Draw(float x1, float y1, float x2, float y2)
    {
        Player.Press(new Vector3(x1, y1));
        Player.MoveTo(new Vector3(x2, y2));
        Player.Release();
    }
}
