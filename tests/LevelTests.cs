/*
 * Drives levels through the UI, as a player would, and asserts on the scene, the game's static
 * flags, PlayerPrefs and the log. Most tests open level 1 from the start menu with taps and waits,
 * or build a small level on its frame with OpenLevel, then draw wires, tap tools and panels, and
 * advance time with Player.Wait so animations and coroutines finish. The helpers read wires as
 * LineRenderer objects and connection points as Empety objects without a Sims component. Many
 * tests end by checking that no line in the log starts with "error:".
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Playing a level: the start's level 1 (power source at -4, lamp at 4) and small levels built on its frame.</summary>
public class LevelTests : Circuit
{
    /// <summary>
    /// Goes from the start menu through Play to level 1, waiting 2 seconds after each tap for the
    /// scene change, and checks that level 1 is the scene open.
    /// </summary>
    static void OpenLevel1()
    {
        StartGame();
        Tap("Play");
        Player.Wait(2);
        Tap("1");
        Player.Wait(2);
        Assert.Equal("1", Scene);
    }

    /// <summary>
    /// Draws the two wires from the power source at -4 to the lamp at 4, on rows 1 and -1.
    /// </summary>
    static void WireLevel1()
    {
        Wire(-4, 1, 4, 1);
        Wire(-4, -1, 4, -1);
    }

    static GameManeger Game => GameManeger.instanse;
    static AllGamePanelsManager Panels => AllGamePanelsManager.instans;
    static GameObject[] Wires => Object.FindObjectsOfType<LineRenderer>().Select(l => l.gameObject).ToArray();
    /// <summary>
    /// Finds the connection point within 0.01 of (x, y), skipping Empety objects that also carry a
    /// Sims component; First throws if none is there.
    /// </summary>
    static GameObject PointAt(float x, float y) => Object.FindObjectsOfType<Empety>().First(e => e.GetComponent<Sims>() == null && Vector3.Distance(e.transform.position, new Vector3(x, y)) < 0.01f).gameObject;

    [Fact]
    public void LevelStartSetsFontsBackgroundLevelNumberHelpImageAndTheFirstWire()
    {
        OpenLevel("7", () => { });
        // GetComponentsInChildren with true includes inactive objects, so every Text under the
        // canvas, shown or not, must use that font.
        Assert.All(Find("Canvas").GetComponentsInChildren<Text>(true), t => Assert.Equal("ANDLSO", t.font.name));
        Assert.Equal("bg", Find("BG").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("7", Child(Panels.passPanel, "PassLevel").GetComponent<Text>().text);
        Assert.True(GameManeger.gSimSelected);
        // The first wire tool is selected on start, and the wire colour is that of a1.
        Assert.Equal(Game.a1.color, GameManeger.simColor);

        Tap("Help");
        Assert.Equal("7", Find("HelpImage").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ChoosingAToolSelectsItAndDimsTheOthers()
    {
        OpenLevel1();
        Tap("Sim2");
        Assert.True(GameManeger.gSimSelected);
        Assert.Equal(Game.a2.color, GameManeger.simColor);
        Assert.Equal(Game.a2.color, Find("ToolFrame").GetComponent<Image>().color);
        // With a wire tool chosen the icon is hidden (alpha 0); the chosen tool's mark is opaque
        // and the others are dimmed to 0.4.
        Assert.Equal(0, Game.icon.color.a);
        Assert.Equal(1, Find("Sim2Mark").GetComponent<Image>().color.a);
        Assert.Equal(0.4f, Find("Sim1Mark").GetComponent<Image>().color.a);

        Tap("SimChin");
        Assert.True(GameManeger.gSimChinSelected && !GameManeger.gSimSelected);
        Assert.Equal("SimChin", Game.icon.sprite.name);
        Assert.Equal(1, Game.icon.color.a);
        Assert.Equal(0.4f, Find("Sim2Mark").GetComponent<Image>().color.a);

        Tap("MoveTool");
        Assert.True(GameManeger.gMoveSelected && !GameManeger.gSimChinSelected);
        Assert.Equal("MoveTool", Game.icon.sprite.name);
        Assert.Equal(1, Find("MoveToolMark").GetComponent<Image>().color.a);
    }

    [Fact]
    public void DrawingAWireFollowsThePointerAndCarriesTheSourceTag()
    {
        OpenLevel1();
        Tap("Sim3");
        Wire(-4, 1, 4, 1);

        GameObject wire = Assert.Single(Wires);
        LineRenderer line = wire.GetComponent<LineRenderer>();
        // The wire takes the colour of the third tool, a3, and starts exactly at the power point;
        // its end is checked only to three places on x.
        Assert.Equal(Game.a3.color, line.startColor);
        Assert.Equal(new Vector3(-4, 1), line.positions[0]);
        Assert.Equal(4, line.positions[^1].x, 3);
        BoxCollider2D[] segments = wire.GetComponentsInChildren<BoxCollider2D>();
        // Each pair of neighbouring points gets its own collider, tagged "col". Animators come one
        // per three segments, rounded up: 7 segments give (7 + 2) / 3 = 3.
        Assert.Equal(line.positions.Count - 1, segments.Length);
        Assert.All(segments, s => Assert.Equal("col", s.tag));
        Assert.Equal((segments.Length + 2) / 3, wire.GetComponentsInChildren<Animator>().Length);
        Assert.False(Find("Wire").GetComponent<ConnectPointsWithCubeMesh>().isMousePressed);
        // The far end of a wire started on the power source carries its "faz" tag, and once the
        // wire is destroyed the point goes back to "empety" by the next wait.
        Assert.Equal("faz", PointAt(4, 1).tag);

        Object.Destroy(wire);
        Player.Wait(0.1f);
        Assert.Equal("empety", PointAt(4, 1).tag);
    }

    [Fact]
    public void TheCutterAndATapRemoveOnlyWiresThatMayGo()
    {
        OpenLevel1();
        WireLevel1();
        GameObject[] wires = Wires;
        // Which of the two found wires is protected depends only on the order FindObjectsOfType
        // returns them in; the test asserts on wires[0] and wires[1] by that order.
        wires[1].GetComponent<Sims>().canDestroy = false;

        Tap("SimChin");
        // With the cutter, the two taps cross rows -1 and 1; only the wire with canDestroy still
        // true is gone afterwards.
        Player.Press(new Vector3(0, -1));
        Player.Release();
        Player.Press(new Vector3(0, 1));
        Player.Release();
        Assert.False(wires[0]);
        Assert.True(wires[1]);

        Tap("Sim1");
        // With a wire tool chosen, tapping a segment of the protected wire leaves it, while
        // tapping segment 40 of the new wire removes it; the new wire must have at least 41
        // segments.
        Player.Tap(wires[1].GetComponentInChildren<BoxCollider2D>().gameObject);
        Assert.True(wires[1]);
        Wire(-4, 1, 4, 1);
        GameObject tapped = Wires.Single(w => w != wires[1]);
        Player.Tap(tapped.GetComponentsInChildren<BoxCollider2D>()[40].gameObject);
        Assert.False(tapped);
        Assert.DoesNotContain(log, l => l.StartsWith("error:"));
    }

    [Fact]
    public void AShortSparksVibratesAndDestroysTheWire()
    {
        OpenLevel1();
        // A wire straight from (-4, 1) to (-4, -1) joins the power source's two points, which
        // plays the "etesali" state and sound, logs a 220 vibration, and removes the wire within
        // 0.4 seconds.
        Wire(-4, 1, -4, -1);
        Assert.Equal("etesali", Wires.Single().GetComponentInChildren<Animator>().state);
        Assert.Contains(log, l => l.Contains("vibrate(220)"));
        Assert.True(SoundManeger.instanse.etesaliMusic.isPlaying);
        Player.Wait(0.4f);
        Assert.Empty(Wires);
        Assert.DoesNotContain(log, l => l.StartsWith("error:"));

        // With the Vibre preference at 0 the same short still removes the wire but logs no
        // vibration.
        PlayerPrefs.SetInt("Vibre", 0);
        log.Clear();
        Wire(-4, 1, -4, -1);
        Player.Wait(0.4f);
        Assert.Empty(Wires);
        Assert.DoesNotContain(log, l => l.Contains("vibrate"));

        // Removing the Sims component from a shorted Link before it burns must not log an error.
        Object.Destroy(Link(null, -4, 1, -3, 1, -3, -1, -4, -1).GetComponent<Sims>());
        Player.Wait(0.4f);
        Assert.DoesNotContain(log, l => l.StartsWith("error:"));
    }

    [Fact]
    public void AShortOnAPartsOwnWireBurnsThePartOrOpensItsFuse()
    {
        Switch1 sw = null, fuse = null;
        OpenLevel("3", () =>
        {
            sw = Switch(0, 3);
            // The fuse is a fixed switch built from the "Fiuz" part; each of its points without a
            // Sims component is marked as a fuse point that refers back to it.
            fuse = Switch(0, -3, false, "Fiuz");
            foreach (Empety p in fuse.transform.parent.GetComponentsInChildren<Empety>()) if (p.GetComponent<Sims>() == null) { p.isFiuz = true; p.Fiuz = fuse.gameObject; }
        });
        GameObject wire = sw.sim;
        sw.click();
        // These two wires join the switch's two sides to rows -1 and 1 at x = -6; closing the
        // switch then shorts them through it.
        Wire(-6, -1, -5, -1, -5, 2, 1, 2, 1, 3);
        Wire(-6, 1, -1, 1, -1, 3);
        sw.click();
        Player.Wait(0.5f);

        // A plain switch shorted this way loses its own wire, shows its Spark in the "Dood" state
        // and greys to 0.85.
        Assert.False(wire);
        GameObject spark = Child(sw.transform.parent.gameObject, "Spark");
        Assert.True(spark.activeSelf);
        Assert.Equal("Dood", spark.GetComponent<Animator>().state);
        Assert.Equal(new Color(0.85f, 0.85f, 0.85f, 1), sw.GetComponent<Image>().color);

        wire = fuse.sim;
        fuse.click();
        Wire(-6, -1, -5.5f, -1, -5.5f, -2, 1, -2, 1, -3);
        Wire(-6, 1, -4.5f, 1, -4.5f, -3, -1, -3);
        fuse.click();
        Player.Wait(0.5f);
        // A fuse keeps its wire and switches off, showing the "off" sprite instead of burning.
        Assert.True(wire);
        Assert.False(fuse.klidOnOrOff);
        Assert.Equal("off", fuse.GetComponent<Image>().sprite.name);

        // With both wires still joined, turning the fuse back on holds for 0.3 seconds, but it is
        // found off again after another second.
        fuse.click();
        Player.Wait(0.3f);
        Assert.True(fuse.klidOnOrOff);
        Player.Wait(1);
        Assert.False(fuse.klidOnOrOff);
        Assert.DoesNotContain(log, l => l.StartsWith("error:"));
    }

    [Fact]
    public void TheMoveToolDragsAPartByItsGripAndRemovesTheWiresItLeaves()
    {
        OpenLevel1();
        WireLevel1();
        GameObject lamp = GameObject.FindGameObjectWithTag("Lamp");
        Image bulb = lamp.GetComponentInChildren<LampScript>().GetComponent<Image>();

        // Drawing from the lamp's grip at (4.2, 0.2) neither moves the lamp nor adds a wire: the
        // count stays at the two from WireLevel1.
        Wire(4.2f, 0.2f, 5.2f, 0.2f);
        Assert.Equal(new Vector3(4, 0), lamp.transform.position);
        Assert.Equal(2, Wires.Length);

        Tap("MoveTool");
        Player.Press(new Vector3(4.2f, 0.2f));
        Player.MoveTo(new Vector3(4.3f, 0.2f));
        // While the move tool holds the lamp, the bulb is tinted (1, 0.7, 0.7).
        Assert.Equal(new Color(1, 0.7f, 0.7f, 1), bulb.color);
        Player.MoveTo(new Vector3(6.2f, 1.2f));
        Player.Release();
        Player.Wait(0.1f);

        // The pointer travels from (4.2, 0.2) to (6.2, 1.2), and the lamp is expected at (5.9, 1);
        // both wires it left are removed and the tint clears.
        Assert.Equal(5.9f, lamp.transform.position.x, 3);
        Assert.Equal(1, lamp.transform.position.y, 3);
        Assert.Empty(Wires);
        Assert.Equal(Color.white, bulb.color);
        Assert.DoesNotContain(log, l => l.StartsWith("error:"));
    }

    [Fact]
    public void ThePartsListHandsOutPartsSidewaysAndScrollsUpAndDown()
    {
        PanelComponents entry = null;
        OpenLevel("3", () =>
        {
            // Builds one entry of the parts list in the test: a slot, an image with count 1, a
            // count label, the lamp prefab it hands out, and drag events bound to startDrag, drag
            // and stopDrag.
            Image slot = Scenes.Image("LampSlot", Find("Content").transform, 0, 1, 1.6f, 1);
            entry = Scenes.Image("LampEntry", slot.transform, 0, 0, 1.2f, 0.8f, "lampOff").gameObject.AddComponent<PanelComponents>();
            entry.count = 1;
            entry.componentCoutText = Scenes.Label("LampCount", slot.transform, 0.6f, -0.3f, "");
            entry.SourceComponet = Player.Prefab(Scenes.Lamp(0, 0).transform.parent.gameObject);
            entry.Canvas = Find("Canvas");
            entry.Holder = Find("Holder");
            entry.panelContent = Find("Content");
            Scenes.On(entry.gameObject, UnityEngine.EventSystems.EventTriggerType.BeginDrag, entry, "startDrag");
            Scenes.On(entry.gameObject, UnityEngine.EventSystems.EventTriggerType.Drag, entry, "drag");
            Scenes.On(entry.gameObject, UnityEngine.EventSystems.EventTriggerType.EndDrag, entry, "stopDrag");
        });
        Assert.Equal("1", entry.componentCoutText.text);

        Player.Press(new Vector3(7.5f, 1));
        // Dragging sideways from the entry places a lamp under the pointer at once, drops the
        // count to 0 and dims the slot to alpha 0.3; on release the lamp is parented to Holder.
        Player.MoveTo(new Vector3(3, 1.5f));
        GameObject lamp = GameObject.FindGameObjectWithTag("Lamp");
        Assert.Equal(new Vector3(3, 1.5f), lamp.transform.position);
        Assert.Equal("0", entry.componentCoutText.text);
        Assert.Equal(0.3f, entry.transform.parent.GetComponent<Image>().color.a);
        Player.Release();
        Assert.Equal("Holder", lamp.transform.parent.name);

        // A wire drawn from the entry's spot leaves exactly one lamp, with the count already at 0.
        Wire(7.5f, 1, 3, 1);
        Assert.Single(GameObject.FindGameObjectsWithTag("Lamp"));

        float start = entry.panelContent.transform.position.y;
        Player.Press(new Vector3(7.5f, 1));
        // A drag that starts upward scrolls the list instead: the first move lifts the content by
        // between 1 and 2. The later move to (5, 4) adds exactly its 1-unit rise, and no lamp
        // appears.
        Player.MoveTo(new Vector3(7.4f, 3));
        float moved = entry.panelContent.transform.position.y - start;
        Assert.InRange(moved, 1, 2);
        Player.MoveTo(new Vector3(5, 4));
        Assert.Equal(start + moved + 1, entry.panelContent.transform.position.y, 3);
        Player.Release();
        Assert.Single(GameObject.FindGameObjectsWithTag("Lamp"));
    }

    [Fact]
    public void PlayHidesThePanelsCyclesThePowerAndAWinUnlocksTheNextLevel()
    {
        OpenLevel1();
        WireLevel1();
        Tap("Play");
        // 1.9 seconds after Play the left panel is gone, half is set and the power source's p2 is
        // untagged; a second later it carries "faz" again.
        Player.Wait(1.9f);
        Assert.Null(GameObject.Find("LeftPanel"));
        Assert.True(GameManeger.half);
        Assert.Equal("Untagged", Find("PowerSource").GetComponent<PowerSource>().p2.tag);
        Player.Wait(1);
        Assert.Equal("faz", Find("PowerSource").GetComponent<PowerSource>().p2.tag);
        Player.Wait(3);

        Assert.True(Panels.passPanel.activeSelf);
        // Winning level 1 stores 1 under "1", makes "2" the current level and unlocks it by
        // storing 1 under "2".
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Assert.Equal("2", PlayerPrefs.GetString("CorrentLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("2"));
        Assert.True(SoundManeger.instanse.winMusic.isPlaying);
    }

    [Fact]
    public void AWinBehindTheCurrentLevelKeepsProgressAndALossOpensTheFailPanel()
    {
        OpenLevel1();
        // With the current level already at 5, a win on level 1 leaves it at 5 and does not unlock
        // level 2.
        PlayerPrefs.SetString("CorrentLevel", "5");
        WireLevel1();
        Tap("Play");
        Player.Wait(6);
        Assert.True(Panels.passPanel.activeSelf);
        Assert.Equal("5", PlayerPrefs.GetString("CorrentLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("2"));

        // After the restart the level has no wires, and Play ends on the fail panel with the
        // losing sound.
        Tap("PassRestart");
        Player.Wait(2);
        Tap("Play");
        Player.Wait(6);
        Assert.True(Panels.failPanel.activeSelf);
        Assert.False(Panels.passPanel.activeSelf);
        Assert.True(SoundManeger.instanse.looseMusic.isPlaying);
    }

    [Fact]
    public void AfterTheResultNextRestartMenuAndRetryGoWhereTheySay()
    {
        // Adds a scene named "4" on the level frame so that Next has somewhere to go from level 3.
        Player.AddScene("4", Scenes.LevelFrame);
        OpenLevel("3", () => Scenes.Make("Level", null, 0, 0).AddComponent<Level3>());
        GameManeger first = Game;
        Tap("Sim2");
        Tap("Play");
        Player.Wait(6);
        // Retry brings the panels back, resets the wire colour from the chosen a2 to a1 and clears
        // canChekLevel.
        Tap("Retry");
        Player.Wait(2.5f);
        Assert.NotNull(GameObject.Find("LeftPanel"));
        Assert.Equal(Game.a1.color, GameManeger.simColor);
        Assert.False(GameManeger.canChekLevel);

        Tap("Pause");
        Tap("PauseRestart");
        Player.Wait(2);
        Assert.Equal("3", Scene);
        // Restarting from pause loads the scene again; the first GameManeger then tests false, as
        // a destroyed Unity object does.
        Assert.False(first);

        Panels.passPanel.SetActive(true);
        Tap("Next");
        Player.Wait(2);
        Assert.Equal("4", Scene);

        Panels.failPanel.SetActive(true);
        Tap("FailMenu");
        // The game music stops at the tap, and the main menu with its background music follows
        // after the 1.4-second wait.
        Assert.False(SoundManeger.instanse.gamePlayMusic.isPlaying);
        Player.Wait(1.4f);
        Assert.Equal("MainMenu", Scene);
        Assert.True(SoundManeger.instanse.bgMusic.isPlaying);
    }

    [Fact]
    public void PauseStopsTheCheckUntilContinueAndTheBackKeyStepsOutOfEachPanel()
    {
        OpenLevel1();
        Tap("Play");
        Player.Wait(1);
        Tap("Pause");
        // Pause sets timeScale to 0, so even 10 seconds of waiting brings no fail panel; Escape
        // resumes at 1, and the check ends on the fail panel 6 seconds later.
        Assert.Equal(0, Time.timeScale);
        Player.Wait(10);
        Assert.False(Panels.failPanel.activeSelf);
        Player.Key(KeyCode.Escape);
        Assert.False(Panels.pausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Player.Wait(6);
        Assert.True(Panels.failPanel.activeSelf);

        Tap("Help");
        // Escape closes the help panel alone, leaving the fail panel open; a second Escape goes
        // back to the main menu.
        Player.Key(KeyCode.Escape);
        Assert.False(Panels.helpPanel.activeSelf);
        Assert.True(Panels.failPanel.activeSelf);
        Player.Key(KeyCode.Escape);
        Player.Wait(2);
        Assert.Equal("MainMenu", Scene);

        Tap("Play");
        Player.Wait(2);
        Tap("1");
        Player.Wait(2);
        // Back in level 1 with no panel open, Escape opens the pause panel and stops time.
        Player.Key(KeyCode.Escape);
        Assert.True(Panels.pausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SolveAsksTheStoreUntilPaidThenOpensAtOnce()
    {
        OpenLevel1();
        // Unpaid, the store logs a cancelled solveLevels purchase and the solve panel stays
        // closed.
        Tap("Solve");
        Assert.False(Panels.solvePanel.activeSelf);
        Assert.Contains(log, l => l.Contains("purchase of solveLevels cancelled"));

        Soomla.Store.StoreInventory.Paid = true;
        Tap("Solve");
        // A paid purchase stores 1 under "solvePayed1" and opens the panel.
        Assert.Equal(1, PlayerPrefs.GetInt("solvePayed1"));
        Assert.True(Panels.solvePanel.activeSelf);
        Tap("CloseSolve");
        Assert.False(Panels.solvePanel.activeSelf);

        // With payment off again, the stored flag alone lets the panel open at once.
        Soomla.Store.StoreInventory.Paid = false;
        Tap("Solve");
        Assert.True(Panels.solvePanel.activeSelf);
    }

    [Fact]
    public void SidePanelsSlideAndOpeningOneClosesTheOtherFirst()
    {
        OpenLevel1();
        Animator left = Find("LeftPanel").GetComponent<Animator>(), right = Find("RightPanel").GetComponent<Animator>();
        Tap("LeftPanelButton");
        Assert.Equal("LeftAnim", left.state);
        Tap("RightPanelButton");
        // Opening the right panel while the left is out first plays the left's closing state; the
        // right starts only after the 0.2-second wait.
        Assert.Equal("LeftAnimOut", left.state);
        Assert.Equal("", right.state);
        Player.Wait(0.2f);
        Assert.Equal("RightPanel", right.state);
        Tap("LeftPanelButton");
        Assert.Equal("RightPanelOut", right.state);
        Player.Wait(0.2f);
        Assert.Equal("LeftAnim", left.state);
        Tap("LeftPanelButton");
        Assert.Equal("LeftAnimOut", left.state);
    }

    [Fact]
    public void ShareSavesAPngAndSendsItWithThePanelsHiddenMeanwhile()
    {
        OpenLevel1();
        // Old PNG files are deleted first so that the single-file assertion sees only this share.
        foreach (string old in Directory.GetFiles(Application.persistentDataPath, "*.png")) File.Delete(old);
        Tap("Share");
        Assert.Null(GameObject.Find("LeftPanel"));
        Player.Wait(0.1f);

        string png = Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png"));
        // The first four bytes are the standard PNG file signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
        Assert.Contains(log, l => l.Contains("startActivity"));
        // After the image is saved and startActivity is logged, the left panel is shown again.
        Assert.NotNull(GameObject.Find("LeftPanel"));
    }

    [Fact]
    public void HelpImagesSwapBetweenTheirTwoSprites()
    {
        OpenLevel("3", () => { });
        Sprite a = Scenes.Sprite("a"), b = Scenes.Sprite("b");
        GameObject host = Scenes.Image("HelpHost", null, 0, 0).gameObject;
        Image img = host.GetComponent<Image>();
        // The same image and the sprite pair a, b are given to each level's help fields, and level
        // 8 gets its second image and pair as well.
        var level4 = host.AddComponent<Level4>(); level4.img = img; level4.i1 = a; level4.i2 = b;
        var level8 = host.AddComponent<Level8>(); level8.img = img; level8.i1 = a; level8.i2 = b; level8.img2 = img; level8.i3 = a; level8.i4 = b;
        var level19 = host.AddComponent<Level19>(); level19.img = img; level19.i1 = a; level19.i2 = b;
        var level26 = host.AddComponent<Level26>(); level26.img = img; level26.i1 = a; level26.i2 = b;
        // Each click handler, including level 8's second one, must swap a to b and back to a,
        // starting from a every time.
        foreach (System.Action click in new System.Action[] { level4.click, level8.click, level8.click2, level19.click, level26.click })
        {
            img.sprite = a;
            click();
            Assert.Equal(b, img.sprite);
            click();
            Assert.Equal(a, img.sprite);
        }
    }
}
