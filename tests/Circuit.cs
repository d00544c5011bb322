using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Small level scenes built on the start's level frame, and the parts the checkers look for.
/// Parts are laid out in world units; each returns its script, its points are Empety points.</summary>
public abstract class Circuit : World
{
    /// <summary>Plays from the main menu into the level menu, then into a level scene built by build
    /// on the start's level frame, with the power source's "faz" at (-6, 1) and "nol" at (-6, -1).</summary>
    protected static void OpenLevel(string name, Action build)
    {
        Player.AddScene(name, () => { Scenes.LevelFrame(); Scenes.Power(-6, 0); build(); });
        StartGame();
        Tap("Play");
        Player.Wait(2);
        Player.LoadScene(name);
        Player.Frame();
    }

    /// <summary>Builds a level with its checker, plays it and tells whether it was won; a win opens
    /// the pass panel and unlocks the next level, a loss opens the fail panel.</summary>
    protected static bool Won<T>(string level, Action build) where T : MonoBehaviour
    {
        PlayerPrefs.DeleteAll();
        OpenLevel(level, () => { build(); Scenes.Make("Level", null, 0, 0).AddComponent<T>(); });
        Tap("Play");
        AllGamePanelsManager panels = AllGamePanelsManager.instans;
        for (int i = 0; i < 2500 && !panels.passPanel.activeSelf && !panels.failPanel.activeSelf; i++) Player.Frame();
        Assert.True(panels.passPanel.activeSelf != panels.failPanel.activeSelf);
        Assert.Equal(panels.passPanel.activeSelf ? 1 : 0, PlayerPrefs.GetInt((int.Parse(level) + 1).ToString()));
        return panels.passPanel.activeSelf;
    }

    /// <summary>Wires between successive pairs of x on the row at height y.</summary>
    protected static void Row(float y, params float[] xs)
    {
        for (int i = 0; i + 1 < xs.Length; i += 2) Link(null, xs[i], y, xs[i + 1], y);
    }

    /// <summary>A wire from "faz", round the left edge, along the row at height y to the point at x.</summary>
    protected static void Feed(float y, float x) => Link(null, -6, 1, -7, 1, -7, y, x, y);

    /// <summary>A wire from "nol", round the left edge, along the row at height y to the point at x.</summary>
    protected static void NolFeed(float y, float x) => Link(null, -6, -1, -7.5f, -1, -7.5f, y, x, y);

    /// <summary>A wire from "nol", along the bottom edge and up beside x, to the point at (x, y).</summary>
    protected static void Ground(float x, float y) => Link(null, -6, -1, -6, -4.5f, x + 0.8f, -4.5f, x + 0.8f, y, x, y);

    /// <summary>Lamps in parallel with their tops on the row at height y: tops and bottoms joined,
    /// the last bottom grounded. The first top is left for the caller to feed.</summary>
    protected static LampScript[] Lamps(float y, params float[] xs)
    {
        var lamps = Array.ConvertAll(xs, x => Lamp(x, y - 1));
        for (int i = 1; i < xs.Length; i++) { Row(y, xs[i - 1], xs[i]); Row(y - 2, xs[i - 1], xs[i]); }
        Ground(xs[^1], y - 2);
        return lamps;
    }

    /// <summary>A wire object as a drawn one is made: an Empety with Sims and a trigger collider
    /// tagged "col" along each leg of the path (world units).</summary>
    protected static GameObject Link(Transform parent, params float[] xy)
    {
        GameObject wire = Scenes.Make("Link", parent ?? GameObject.Find("Holder").transform, 0, 0, "empety");
        wire.transform.position = Vector3.zero;
        wire.AddComponent<Empety>();
        wire.AddComponent<Sims>();
        for (int i = 2; i < xy.Length; i += 2)
        {
            float dx = xy[i] - xy[i - 2], dy = xy[i + 1] - xy[i - 1];
            GameObject segment = Scenes.Make("Collider", wire.transform, 0, 0, "col");
            segment.transform.position = new Vector3((xy[i] + xy[i - 2]) / 2, (xy[i + 1] + xy[i - 1]) / 2);
            segment.transform.rotation = Quaternion.Euler(0, 0, (float)(Math.Atan2(dy, dx) * 180 / Math.PI));
            BoxCollider2D box = segment.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2((float)Math.Sqrt(dx * dx + dy * dy), 0.2f);
        }
        return wire;
    }

    static GameObject Fixed(GameObject wire, bool active = true)
    {
        wire.GetComponent<Sims>().canDestroy = false;
        wire.SetActive(active);
        return wire;
    }

    static Image Key(GameObject part, string tag, string sprite = "on") => Scenes.Image("Key", part.transform, 0, 1.1f, 0.6f, 0.4f, sprite, tag);

    static GameObject Point(GameObject part, float x, float y)
    {
        Empety p = Scenes.Point("P", part.transform, 0, 0);
        p.transform.position = new Vector3(x, y);
        return p.gameObject;
    }

    /// <summary>A switch at (x, y): points at (x - 1, y) and (x + 1, y), bridged by its wire while on.
    /// Movable switches sit under a Move part, as the checkers that pair switches expect.</summary>
    protected static Switch1 Switch(float x, float y, bool movable = true, string tag = "Klid1")
    {
        GameObject part = movable ? Scenes.Part("Switch", x, y) : Scenes.Make("Switch", GameObject.Find("Holder").transform, x, y);
        Image key = Key(part, tag);
        Switch1 sw = key.gameObject.AddComponent<Switch1>();
        sw.on = key.sprite;
        sw.off = Scenes.Sprite("off");
        Point(part, x - 1, y);
        Point(part, x + 1, y);
        sw.sim = Fixed(Link(key.transform, x - 1, y, x + 1, y));
        Scenes.Make("Spark", part.transform, 0, -0.6f).AddComponent<Animator>().gameObject.SetActive(false);
        return sw;
    }

    /// <summary>A two-way switch: common (x - 1, y), on to (x + 1, y + 0.5), off to (x + 1, y - 0.5);
    /// mirrored, common on the right and the outputs on the left.</summary>
    protected static SwitchTabdil TwoWay(float x, float y, bool mirrored = false)
    {
        float d = mirrored ? -1 : 1;
        GameObject part = Scenes.Part("TwoWay", x, y);
        Image key = Key(part, "KlidTabdil");
        SwitchTabdil sw = key.gameObject.AddComponent<SwitchTabdil>();
        sw.on = key.sprite;
        sw.off = Scenes.Sprite("off");
        Point(part, x - d, y);
        Point(part, x + d, y + 0.5f);
        Point(part, x + d, y - 0.5f);
        sw.sim1 = Fixed(Link(key.transform, x - d, y, x + d, y + 0.5f));
        sw.sim2 = Fixed(Link(key.transform, x - d, y, x + d, y - 0.5f), false);
        return sw;
    }

    /// <summary>A cross switch: (x - 1, y ± 0.5) to (x + 1, y ± 0.5) straight while on, crossed while off.</summary>
    protected static Salibi Cross(float x, float y)
    {
        GameObject part = Scenes.Part("Cross", x, y);
        Image key = Key(part, "KlidSalibi");
        Salibi sw = key.gameObject.AddComponent<Salibi>();
        sw.on = key.sprite;
        sw.off = Scenes.Sprite("off");
        foreach (float dx in new[] { -1f, 1f }) foreach (float dy in new[] { 0.5f, -0.5f }) Point(part, x + dx, y + dy);
        sw.sim1 = Fixed(Link(key.transform, x - 1, y + 0.5f, x + 1, y + 0.5f));
        sw.sim2 = Fixed(Link(key.transform, x - 1, y - 0.5f, x + 1, y - 0.5f));
        sw.sim3 = Fixed(Link(key.transform, x - 1, y + 0.5f, x + 1, y - 0.5f), false);
        sw.sim4 = Fixed(Link(key.transform, x - 1, y - 0.5f, x + 1, y + 0.5f), false);
        return sw;
    }

    /// <summary>A lamp with its points at (x, y + 1) and (x, y - 1).</summary>
    protected static LampScript Lamp(float x, float y) => Scenes.Lamp(x, y);

    /// <summary>A fluorescent tube: points 1..4 at (x - 1, y + 0.5), (x - 1, y + 1.5), (x - 1, y - 0.5), (x - 1, y - 1.5).</summary>
    protected static LampMahtabi Tube(float x, float y)
    {
        GameObject part = Scenes.Part("Tube", x, y, "Mahtabi");
        LampMahtabi tube = Scenes.Image("TubeLight", part.transform, 0, 0, 0.6f, 3, "tubeOff").gameObject.AddComponent<LampMahtabi>();
        tube.on1 = Scenes.Sprite("tubeOn1");
        tube.on2 = Scenes.Sprite("tubeOn2");
        tube.off = tube.GetComponent<Image>().sprite;
        tube.point1 = Point(part, x - 1, y + 0.5f);
        tube.point2 = Point(part, x - 1, y + 1.5f);
        tube.point3 = Point(part, x - 1, y - 0.5f);
        tube.point4 = Point(part, x - 1, y - 1.5f);
        return tube;
    }

    /// <summary>A ballast from (x - 1, y) to (x + 1, y).</summary>
    protected static MeghPallast Ballast(float x, float y)
    {
        GameObject part = Scenes.Part("Ballast", x, y, "MeghBa");
        MeghPallast ballast = part.AddComponent<MeghPallast>();
        ballast.p1 = Point(part, x - 1, y);
        ballast.p2 = Point(part, x + 1, y);
        return ballast;
    }

    /// <summary>A starter: "start" at (x, yStart), "start1" at (x, yStart1).</summary>
    protected static GameObject Starter(float x, float yStart, float yStart1)
    {
        GameObject part = Scenes.Part("Starter", x, (yStart + yStart1) / 2, "StartMah");
        foreach (string tag in new[] { "start", "start1" })
        {
            GameObject point = Point(part, x, tag == "start" ? yStart : yStart1);
            point.tag = tag;
            point.GetComponent<Empety>().isSource = true;
        }
        return part;
    }

    /// <summary>An electronic ballast: mains at (x - 1, y ± 0.5); p3..p6 at (x + 1, y + 1.5 .. y - 1.5).</summary>
    protected static ElectPallast Electronic(float x, float y)
    {
        GameObject part = Scenes.Part("Electronic", x, y, "ElectBa");
        ElectPallast ballast = part.AddComponent<ElectPallast>();
        ballast.p1 = Point(part, x - 1, y + 0.5f);
        ballast.p2 = Point(part, x - 1, y - 0.5f);
        ballast.p3 = Point(part, x + 1, y + 1.5f);
        ballast.p4 = Point(part, x + 1, y + 0.5f);
        ballast.p5 = Point(part, x + 1, y - 0.5f);
        ballast.p6 = Point(part, x + 1, y - 1.5f);
        return ballast;
    }

    /// <summary>The intercom's power unit: mains at (x - 1, y ± 1), "+" at (x + 1, y + 1), "-" at (x + 1, y - 1).</summary>
    protected static IphonePower PowerUnit(float x, float y)
    {
        GameObject part = Scenes.Part("PowerUnit", x, y);
        IphonePower unit = Scenes.Image("Unit", part.transform, 0, 0, 1, 1, "unitOff").gameObject.AddComponent<IphonePower>();
        unit.off = unit.GetComponent<Image>().sprite;
        unit.on = Scenes.Sprite("unitOn");
        unit.Point1 = Point(part, x - 1, y + 1);
        unit.Point2 = Point(part, x - 1, y - 1);
        unit.pointF = Point(part, x + 1, y + 1);
        unit.pointN = Point(part, x + 1, y - 1);
        return unit;
    }

    /// <summary>The door panel: power at (x - 1, y ± 1), A, B, C at (x + 1, y + 1.5 .. y - 0.5); its
    /// button bridges D at (x + 1, y - 1.5) to (x + 1, y - 2.5).</summary>
    protected static Panel DoorPanel(float x, float y)
    {
        GameObject part = Scenes.Part("DoorPanel", x, y, "IphonePanel");
        Panel panel = Scenes.Image("Screen", part.transform, 0, 0, 1, 1, "panelOff").gameObject.AddComponent<Panel>();
        panel.off = panel.GetComponent<Image>().sprite;
        panel.on = Scenes.Sprite("panelOn");
        panel.pman = Point(part, x - 1, y + 1);
        panel.pmos = Point(part, x - 1, y - 1);
        panel.pa = Point(part, x + 1, y + 1.5f);
        panel.pb = Point(part, x + 1, y + 0.5f);
        panel.pc = Point(part, x + 1, y - 0.5f);
        panel.pd = Point(part, x + 1, y - 1.5f);
        Point(part, x + 1, y - 2.5f);
        PanelButton button = Key(part, null, "buttonOff").gameObject.AddComponent<PanelButton>();
        button.DokmeOffP = button.GetComponent<Image>().sprite;
        button.DokmeOnP = Scenes.Sprite("buttonOn");
        button.simP = Fixed(Link(button.transform, x + 1, y - 1.5f, x + 1, y - 2.5f), false);
        return panel;
    }

    /// <summary>The handset: A, B, C at (x - 1, y + 1.5 .. y - 0.5), D at (x - 1, y - 2.5), polarity at
    /// (x - 1, y - 3.5); its button bridges the polarity on to (x + 1, y - 3.5).</summary>
    protected static Gooshi Handset(float x, float y)
    {
        GameObject part = Scenes.Part("Handset", x, y, "IponeGoo");
        Gooshi handset = Scenes.Image("Receiver", part.transform, 0, 0, 1, 1, "handsetOff").gameObject.AddComponent<Gooshi>();
        handset.off = handset.GetComponent<Image>().sprite;
        handset.on = Scenes.Sprite("handsetOn");
        handset.pa = Point(part, x - 1, y + 1.5f);
        handset.pb = Point(part, x - 1, y + 0.5f);
        handset.pc = Point(part, x - 1, y - 0.5f);
        handset.pd = Point(part, x - 1, y - 2.5f);
        handset.pe = Point(part, x - 1, y - 3.5f);
        handset.pf = handset.pd;
        GooshiZang ring = Scenes.Image("Ring", part.transform, 0.5f, 0.5f, 0.3f, 0.3f, "ring").gameObject.AddComponent<GooshiZang>();
        ring.DpichGooshi = handset.pd;
        ring.pC = handset.pc;
        ring.pE = handset.pe;
        PhoneKey key = Scenes.Image("PhoneKey", part.transform, 0.5f, -0.5f, 0.3f, 0.3f, "keyOff").gameObject.AddComponent<PhoneKey>();
        key.off = key.GetComponent<Image>().sprite;
        key.on = Scenes.Sprite("keyOn");
        key.pC = handset.pc;
        key.pE = handset.pe;
        PhoneButton button = Key(part, null, "buttonOff").gameObject.AddComponent<PhoneButton>();
        button.DokmeOff = button.GetComponent<Image>().sprite;
        button.DokmeOn = Scenes.Sprite("buttonOn");
        Point(part, x + 1, y - 3.5f);
        button.sim = Fixed(Link(button.transform, x - 1, y - 3.5f, x + 1, y - 3.5f), false);
        return handset;
    }

    /// <summary>The door lock: points at (x, y + 1) and (x, y - 1).</summary>
    protected static Ghofl DoorLock(float x, float y)
    {
        GameObject part = Scenes.Part("DoorLock", x, y, "IphoneDar");
        Ghofl lockPart = Scenes.Image("Bolt", part.transform, 0.5f, 0, 0.5f, 0.5f, "lockOff").gameObject.AddComponent<Ghofl>();
        lockPart.off = lockPart.GetComponent<Image>().sprite;
        lockPart.on = Scenes.Sprite("lockOn");
        lockPart.p1 = Point(part, x, y + 1);
        lockPart.p2 = Point(part, x, y - 1);
        return lockPart;
    }

    /// <summary>A staircase pair on the row at height y: a two-way switch at x and a mirrored one at
    /// x + 3, joined by their outputs; "faz" goes in at (x - 1, y) and comes out at (x + 4, y).</summary>
    protected static void Stairs(float y, float x)
    {
        TwoWay(x, y);
        TwoWay(x + 3, y, true);
        Row(y + 0.5f, x + 1, x + 2);
        Row(y - 0.5f, x + 1, x + 2);
    }

    /// <summary>A tube at (tx, y0) lit through a ballast at (bx, y0 - 0.5) and a starter at sx: "nol"
    /// on the row y0 + 0.5, the starter's tags on the rows y0 ± 1.5; feed brings "faz" to the ballast.</summary>
    protected static LampMahtabi MagneticTube(float y0, float bx = -3, float sx = 0, float tx = 3, bool feed = true)
    {
        LampMahtabi tube = Tube(tx, y0);
        Ballast(bx, y0 - 0.5f);
        Starter(sx, y0 + 1.5f, y0 - 1.5f);
        if (feed) Feed(y0 - 0.5f, bx - 1);
        NolFeed(y0 + 0.5f, tx - 1);
        Row(y0 - 0.5f, bx + 1, tx - 1);
        Row(y0 + 1.5f, sx, tx - 1);
        Row(y0 - 1.5f, sx, tx - 1);
        return tube;
    }

    /// <summary>An electronic ballast at (ex, ey) wired to a tube at (tx, ey); its mains are left to the caller.</summary>
    protected static void ElectronicTube(float ex, float ey, float tx)
    {
        Electronic(ex, ey);
        Tube(tx, ey);
        foreach (float dy in new[] { 1.5f, 0.5f, -0.5f, -1.5f }) Row(ey + dy, ex + 1, tx - 1);
    }

    /// <summary>The intercom: power unit at (-4, 0) on the mains, door panel at (0, 0), handset at
    /// (4, 0) and door lock at (7, -2.5). Without polarity the handset gets no "-"; switched, the
    /// mains reach the power unit through a switch at (-5, 3) that also lights a lamp. Returns the
    /// wire that brings "faz" to the power unit.</summary>
    protected static GameObject Intercom(bool polarity = true, bool switched = false)
    {
        PowerUnit(-4, 0);
        DoorPanel(0, 0);
        Handset(4, 0);
        DoorLock(7, -2.5f);
        GameObject mains = switched ? Link(null, -4, 3, -4, 2, -5, 2, -5, 1) : Link(null, -6, 1, -5, 1);
        if (switched)
        {
            Switch(-5, 3);
            Link(null, -6, 1, -6, 3);
            Link(null, -4, 3, 5.5f, 3);
            Lamps(3, 5.5f);
        }
        Link(null, -6, -1, -5, -1);
        Link(null, -3, 1, -1, 1);
        Link(null, -3, -1, -1, -1);
        foreach (float y in new[] { 1.5f, 0.5f, -0.5f, -2.5f }) Link(null, 1, y, 3, y);
        if (polarity) Link(null, -3, -1, -3, -3.5f, 3, -3.5f);
        Link(null, 5, -3.5f, 7, -3.5f);
        Link(null, -3, 1, -3, 4, 8, 4, 8, -1.5f, 7, -1.5f);
        return mains;
    }

    protected static GameObject Child(GameObject root, string name) => Array.Find(root.GetComponentsInChildren<Transform>(true), t => t.name == name)?.gameObject;
}
