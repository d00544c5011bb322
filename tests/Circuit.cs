using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Small level scenes built on the start's level frame, and the parts the checkers look for.</summary>
public abstract class Circuit : World
{
    /// <summary>Plays from the main menu into the level menu, then into a level scene built by build.</summary>
    protected static void OpenLevel(string name, Action build)
    {
        Player.AddScene(name, () => { Scenes.LevelFrame(); build(); });
        StartGame();
        Tap("Play");
        Player.Wait(2);
        Player.LoadScene(name);
        Player.Frame();
    }

    /// <summary>Draws a wire with the selected tool through the given points.</summary>
    protected static void Wire(params float[] xy)
    {
        Player.Press(new Vector3(xy[0], xy[1]));
        for (int i = 2; i < xy.Length; i += 2) Player.MoveTo(new Vector3(xy[i], xy[i + 1]));
        Player.Release();
    }

    /// <summary>A wire a part holds: an Empety with Sims that cannot be cut, and one trigger collider
    /// from (x1, y1) to (x2, y2) around the part's origin.</summary>
    protected static GameObject FixedWire(string name, Transform parent, Transform part, float x1, float y1, float x2, float y2)
    {
        GameObject wire = Scenes.Make(name, parent, 0, 0, "empety");
        wire.transform.position = part.position;
        wire.AddComponent<Empety>();
        wire.AddComponent<Sims>().canDestroy = false;
        GameObject segment = Scenes.Make("Collider", wire.transform, (x1 + x2) / 2, (y1 + y2) / 2, "col");
        BoxCollider2D box = segment.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(Math.Max(Math.Abs(x2 - x1), 0.2f), Math.Max(Math.Abs(y2 - y1), 0.2f));
        return wire;
    }

    /// <summary>A switch: points A (-1, 0) and B (1, 0) bridged by its wire while it is on.</summary>
    protected static Switch1 Switch(float x, float y, bool movable = true, string tag = "Klid1")
    {
        GameObject part = movable ? Scenes.Part("Switch", x, y) : Scenes.Make("Switch", GameObject.Find("Holder").transform, x, y);
        Image key = Scenes.Image("Key", part.transform, 0, 0.6f, 0.6f, 0.4f, "switchOn", tag);
        Switch1 sw = key.gameObject.AddComponent<Switch1>();
        sw.on = key.sprite;
        sw.off = Scenes.Sprite("switchOff");
        key.gameObject.AddComponent<Button>().onClick.AddPersistentCall(sw, "click");
        Scenes.Point("SwitchA", part.transform, -1, 0);
        Scenes.Point("SwitchB", part.transform, 1, 0);
        sw.sim = FixedWire("SwitchWire", key.transform, part.transform, -1, 0, 1, 0);
        Scenes.Make("Spark", part.transform, 0, -0.6f).AddComponent<Animator>();
        return sw;
    }

    protected static GameObject Child(GameObject root, string name) => Array.Find(root.GetComponentsInChildren<Transform>(true), t => t.name == name)?.gameObject;
}
