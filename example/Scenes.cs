// The scenes the start plays, built as the Unity editor would lay them out: objects, the
// components the game's scripts need, and buttons and event triggers wired to the scripts'
// public handlers.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Holds "1", then "3" through "38", since Range(3, 36) yields 36 numbers starting at 3: 37
    /// names in all, with no "2".
    /// </summary>
    public static readonly string[] LevelNames = new[] { "1" }.Concat(Enumerable.Range(3, 36).Select(i => i.ToString())).ToArray();

    /// <summary>Registers MainMenu, LevelsMenu and level 1 with the player, in build order.</summary>
    public static void Register()
    {
        // Only level 1 of LevelNames gets a builder here.
        Player.AddScene("MainMenu", MainMenu);
        Player.AddScene("LevelsMenu", LevelsMenu);
        Player.AddScene("1", Level1);
    }

    // Building blocks ---------------------------------------------------------------------------

    public static GameObject Make(string name, Transform parent, float x, float y, string tag = null)
    {
        var go = new GameObject(name);
        // Without a tag argument the object keeps its default tag.
        if (tag != null) go.tag = tag;
        // worldPositionStays is false, so the localPosition set next is measured from the parent;
        // with no parent the object sits at the root and the position is in world units.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// The sprite is an empty asset identified only by its name, which is what Look prints.
    /// </summary>
    public static Sprite Sprite(string name) => new Sprite { name = name };

    public static Image Image(string name, Transform parent, float x, float y, float w = 1, float h = 1, string sprite = null, string tag = null)
    {
        // The next line casts the transform to RectTransform, which holds only if adding the Image
        // gives the object one; w and h default to 1 unit.
        Image image = Make(name, parent, x, y, tag).AddComponent<Image>();
        ((RectTransform)image.transform).sizeDelta = new Vector2(w, h);
        // With no sprite name the image stays without a sprite, and Look shows nothing for it.
        if (sprite != null) image.sprite = Sprite(sprite);
        return image;
    }

    public static Text Label(string name, Transform parent, float x, float y, string text)
    {
        // Labels get a zero size; only their text matters.
        Text label = Make(name, parent, x, y).AddComponent<Text>();
        ((RectTransform)label.transform).sizeDelta = new Vector2(0, 0);
        label.text = text;
        return label;
    }

    /// <summary>A button whose click calls target's method, with an optional fixed argument.</summary>
    public static Button Button(string name, Transform parent, float x, float y, Object target, string method, object argument = null, string tag = null, bool label = true)
    {
        // The button's body is a 1 by 0.6 Image, and the Button goes on the same object, which
        // Look then finds by the button's name.
        Image image = Image(name, parent, x, y, 1, 0.6f, null, tag);
        Button button = image.gameObject.AddComponent<Button>();
        // The handler is named by the method string and must match a public method on target
        // exactly, including case (for example "rate" and "contin").
        button.onClick.AddPersistentCall(target, method, argument);
        // The label child is named name plus "Label" and shows the button's own name; LevelsMenu
        // passes label false for its icons.
        if (label) Label(name + "Label", image.transform, 0, 0, name);
        return button;
    }

    public static void On(GameObject go, EventTriggerType type, Object target, string method, object argument = null)
    {
        // An existing EventTrigger is reused, so several On calls on one object add entries to one
        // trigger, as Part does for its three drag events.
        EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
        // Each call adds a new entry, even when one for the same event type already exists.
        var entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddPersistentCall(target, method, argument);
        trigger.triggers.Add(entry);
    }

    static Camera MainCamera()
    {
        // The "MainCamera" tag is what Camera.main looks for. With size 5 on a 720-pixel-high
        // screen there are 72 pixels per unit, so the view is 10 units high and about 17.8 wide,
        // which the 18 by 10 images cover.
        Camera camera = Make("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>();
        camera.orthographicSize = 5;
        return camera;
    }

    static GameObject Canvas(out Animator animator)
    {
        // The canvas is created with a RectTransform from the start; its Animator is handed back
        // through the out parameter for the scene's manager.
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        animator = canvas.AddComponent<Animator>();
        return canvas;
    }

    // The objects MainMenu brings and DontDestroyOnLoad keeps ---------------------------------

    static void Persistent()
    {
        var sound = Make("SoundManeger", null, 0, 0);
        Animator fade = Make("HomeFade", sound.transform, 0, 0).AddComponent<Animator>();
        // Twelve AudioSources on one object: only the third and twelfth (i 2 and 11) loop, the
        // other ten stop after their length.
        for (int i = 0; i < 12; i++) sound.AddComponent<AudioSource>().loop = i == 2 || i == 11;
        // SoundManeger is added after its sources, and its panelAnim is the Animator on the
        // HomeFade child.
        sound.AddComponent<SoundManeger>().panelAnim = fade;

        var loadingObject = Make("Loading", null, 0, 0);
        Loading loading = loadingObject.AddComponent<Loading>();
        loading.anim = loadingObject.AddComponent<Animator>();
        // Background and text sit at the Loading object's centre; the progress bar is a 1 by 0.2
        // strip one unit lower.
        loading.background = Image("LoadingBackground", loadingObject.transform, 0, 0, 18, 10).gameObject;
        loading.text = Label("LoadingText", loadingObject.transform, 0, 0, "Loading 0 %").gameObject;
        loading.progressBar = Image("ProgressBar", loadingObject.transform, 0, -1, 1, 0.2f).gameObject;

        var fadeObject = Make("LoadingScreen", null, 0, 0);
        LoadingScreen loadingScreen = fadeObject.AddComponent<LoadingScreen>();
        loadingScreen.canvas = fadeObject.AddComponent<Animator>();
        loadingScreen.Image = Image("FadeImage", fadeObject.transform, 0, 0, 18, 10).gameObject;
        // The fade image starts hidden.
        loadingScreen.Image.SetActive(false);
    }

    // MainMenu ----------------------------------------------------------------------------------

    public static void MainMenu()
    {
        // Persistent runs first, so the sound, loading and fade objects exist before the menu's
        // own objects.
        Persistent();
        MainCamera();
        GameObject canvas = Canvas(out Animator animator);
        Make("AdadPlugin", null, 0, 0).AddComponent<AdadPlugin>();

        GameObject lines = Make("MenuLines", null, 0, 0);
        var draw = Make("DrawArea", null, 0, 0);
        // An 18 by 10 collider spans the whole view, so a pointer anywhere on screen lands on
        // DrawArea; down and up call click and release with an empty string argument.
        BoxCollider2D area = draw.AddComponent<BoxCollider2D>();
        area.size = new Vector2(18, 10);
        DrawLineInMain drawLine = draw.AddComponent<DrawLineInMain>();
        // LineTemplate sits under MenuLines, beside the three decor lines.
        drawLine.empety = Make("LineTemplate", lines.transform, 0, 0);
        drawLine.mat = new Material { name = "LineMaterial" };
        On(draw, EventTriggerType.PointerDown, drawLine, "click", "");
        On(draw, EventTriggerType.PointerUp, drawLine, "release", "");
        // The three decor lines stand at x -6, 0 and 6, at y -4.
        for (int i = 0; i < 3; i++) Make("DecorLine" + (i + 1), lines.transform, -6 + i * 6, -4).AddComponent<LineInMain>();

        var managerObject = Make("AppManeger", null, 0, 0);
        AppManeger app = managerObject.AddComponent<AppManeger>();
        app.anim = animator;
        app.soundOn = Sprite("soundOn");
        app.soundOff = Sprite("soundOff");
        Label("Title", canvas.transform, 0, 4, "Circuits");
        // Each menu button calls the AppManeger handler named here; only BuyInfin's object is kept
        // on app.
        Button("Play", canvas.transform, 0, 2, app, "Play");
        Button("Options", canvas.transform, 0, 1, app, "OpenOptionsPanel");
        Button("Info", canvas.transform, 0, 0, app, "OpenInfoPanel");
        Button("Exit", canvas.transform, 0, -1, app, "Exit");
        Button("Icons", canvas.transform, -7, -4, app, "ShowIcons");
        Button("Rate", canvas.transform, -5.5f, -4, app, "rate");
        Button("Telegram", canvas.transform, -4, -4, app, "GoToTelegram");
        app.buyBtn = Button("BuyInfin", canvas.transform, 7, -4, app, "BuyInfin").gameObject;

        app.optionsPanel = Image("OptionsPanel", canvas.transform, 0, 0, 6, 5).gameObject;
        Transform options = app.optionsPanel.transform;
        // The Sound and Vibration buttons' Images are handed to app next to their On labels.
        app.sound = Button("Sound", options, -1, 1, app, "Sound").GetComponent<Image>();
        app.soundText = Label("SoundText", options, 1, 1, "On");
        app.vibre = Button("Vibration", options, -1, 0, app, "Vibre").GetComponent<Image>();
        app.vibreText = Label("VibreText", options, 1, 0, "On");
        Button("CloseOptions", options, 0, -1.5f, app, "CloseOptionsPanel");
        // Each panel is built with its children first and then hidden.
        app.optionsPanel.SetActive(false);

        app.infoPanel = Image("InfoPanel", canvas.transform, 0, 0, 6, 5).gameObject;
        Label("InfoText", app.infoPanel.transform, 0, 1, "Wire the parts, then press Play.");
        Button("CloseInfo", app.infoPanel.transform, 0, -1.5f, app, "CloseInfoPanel");
        app.infoPanel.SetActive(false);
    }

    // LevelsMenu --------------------------------------------------------------------------------

    public static void LevelsMenu()
    {
        MainCamera();
        GameObject canvas = Canvas(out _);
        LevelsManeger manager = Make("LevelsManeger", null, 0, 0).AddComponent<LevelsManeger>();
        // The level-number label and the lock image are made as root objects and passed to
        // Player.Prefab as templates for LevelsManeger.
        manager.text = Player.Prefab(Label("LevelNumber", null, 0, 0, "").gameObject);
        manager.image = Player.Prefab(Image("Lock", null, 0, 0, 0.5f, 0.5f, "lock").gameObject);
        manager.panelBuy = Image("PanelBuy", canvas.transform, 0, 0, 6, 4).gameObject;
        manager.panelBuy.SetActive(false);
        // The 37 level names plus "∞" give 38 icons.
        string[] icons = LevelNames.Append("∞").ToArray();
        for (int i = 0; i < icons.Length; i++)
        {
            // Eight icons per row: x = -7 + (i % 8) * 2 and y = 3 - (i / 8) * 1.5 with integer i /
            // 8, so i 9 gives (-5, 1.5) and i 37 ("∞") gives (3, -3). Each icon calls Click with
            // its own name, carries the LevelIcon tag and has no label.
            Button icon = Button(icons[i], canvas.transform, -7 + i % 8 * 2, 3 - i / 8 * 1.5f, manager, "Click", icons[i], "LevelIcon", false);
            // The "gofl" image is placed at the "∞" icon's position, as a sibling on the canvas.
            if (icons[i] == "∞") Image("GoflBinahaiat", canvas.transform, icon.transform.localPosition.x, icon.transform.localPosition.y, 1, 0.6f, "gofl");
        }
        Button("Back", canvas.transform, -7, -4, manager, "mainMenu");
    }

    // Levels ------------------------------------------------------------------------------------

    /// <summary>What every level scene holds: camera, background, canvas with the game's panels,
    /// tools and buttons, GameManeger, the Wire drawer and the Holder for placed parts.</summary>
    public static void LevelFrame()
    {
        MainCamera();
        Make("BG", null, 0, 0).AddComponent<SpriteRenderer>();
        GameObject canvas = Canvas(out Animator animator);
        Transform ui = canvas.transform;

        GameManeger game = Make("GameManeger", null, 0, 0).AddComponent<GameManeger>();
        // GameManeger gets the canvas Animator and the full-screen fade panel, which starts
        // hidden.
        game.canvas = animator;
        game.panel = Image("FadePanel", ui, 0, 0, 18, 10).gameObject;
        game.panel.SetActive(false);

        // The panels manager gets a RectTransform on creation and is parented with
        // worldPositionStays false, so it sits at the canvas centre.
        AllGamePanelsManager panels = new GameObject("AllGamePanelsManager", typeof(RectTransform)).AddComponent<AllGamePanelsManager>();
        panels.transform.SetParent(ui, false);
        Transform p = panels.transform;
        panels.helpPanel = Image("HelpPanel", p, 0, 0, 8, 6).gameObject;
        Image("HelpImage", panels.helpPanel.transform, 0, 0.5f, 6, 4).gameObject.AddComponent<HelpImage>();
        Button("CloseHelp", panels.helpPanel.transform, 0, -2.5f, panels, "HelpPanelClose");
        panels.pausePanel = Image("PausePanel", p, 0, 0, 8, 6).gameObject;
        Label("PauseTitle", panels.pausePanel.transform, 0, 2, "Paused");
        Button("Continue", panels.pausePanel.transform, 0, 1, panels, "contin");
        Button("PauseMenu", panels.pausePanel.transform, 0, 0, panels, "menuClick");
        Button("PauseRestart", panels.pausePanel.transform, 0, -1, panels, "restartClick");
        panels.passPanel = Image("PassPanel", p, 0, 0, 8, 6).gameObject;
        Label("PassTitle", panels.passPanel.transform, 0, 2, "Level passed!");
        // PassLevel and LevelText show "1" when built.
        Label("PassLevel", panels.passPanel.transform, 0, 1.5f, "1");
        Button("Next", panels.passPanel.transform, 0, 0.5f, panels, "nextClick");
        Button("PassMenu", panels.passPanel.transform, 0, -0.5f, panels, "menuClick");
        Button("PassRestart", panels.passPanel.transform, 0, -1.5f, panels, "restartClick");
        panels.failPanel = Image("FailPanel", p, 0, 0, 8, 6).gameObject;
        Label("FailTitle", panels.failPanel.transform, 0, 2, "Level failed");
        Button("Retry", panels.failPanel.transform, 0, 0.5f, panels, "PlayOfFail");
        Button("FailMenu", panels.failPanel.transform, 0, -0.5f, panels, "menuClick");
        Button("FailRestart", panels.failPanel.transform, 0, -1.5f, panels, "restartClick");
        panels.solvePanel = Image("SolvePanel", p, 0, 0, 8, 6, "solution").gameObject;
        Button("CloseSolve", panels.solvePanel.transform, 0, -2.5f, panels, "closeSolvePanel");
        // All five panels are hidden only after their children are built.
        foreach (GameObject panel in new[] { panels.helpPanel, panels.pausePanel, panels.passPanel, panels.failPanel, panels.solvePanel }) panel.SetActive(false);

        Label("LevelText", ui, 0, 4.5f, "1");
        Button("Play", ui, 7.5f, 4.5f, game, "PlayClick");
        Button("Pause", ui, -7.5f, 4.5f, panels, "Pause");
        Button("Help", ui, -6.3f, 4.5f, panels, "HelpPanelOpen");
        Button("Solve", ui, -5.1f, 4.5f, panels, "Solve");
        // Share calls Click on the New component of a Screenshot object created inline under the
        // canvas.
        Button("Share", ui, -3.9f, 4.5f, Make("Screenshot", ui, 0, 0).AddComponent<New>(), "Click");

        // Both side panels carry the "Panel" tag, and each toggle button sits on the panel's inner
        // edge.
        Image leftPanel = Image("LeftPanel", ui, -7.5f, 0, 2, 7, null, "Panel");
        Image leftButton = Image("LeftPanelButton", leftPanel.transform, 1.2f, 0, 0.4f, 1);
        LeftPanelClick leftClick = leftButton.gameObject.AddComponent<LeftPanelClick>();
        leftClick.anim = leftPanel.gameObject.AddComponent<Animator>();
        leftButton.gameObject.AddComponent<Button>().onClick.AddPersistentCall(leftClick, "Click");
        Image rightPanel = Image("RightPanel", ui, 7.5f, 0, 2, 7, null, "Panel");
        Image rightButton = Image("RightPanelButton", rightPanel.transform, -1.2f, 0, 0.4f, 1);
        PanelClick rightClick = rightButton.gameObject.AddComponent<PanelClick>();
        rightClick.anim = rightPanel.gameObject.AddComponent<Animator>();
        rightButton.gameObject.AddComponent<Button>().onClick.AddPersistentCall(rightClick, "Click");
        // Each toggle handler is given the other side's button object; the Animators sit on the
        // panels, not on the buttons.
        leftClick.RightPanel = rightButton.gameObject;
        rightClick.LeftPanel = leftButton.gameObject;
        Make("Content", rightPanel.transform, 0, 0);

        Image frame = Image("ToolFrame", leftPanel.transform, 0, 3, 0.8f, 0.8f);
        // The tool icon sits in a frame at the top of the left panel.
        game.icon = Image("ToolIcon", frame.transform, 0, 0, 0.6f, 0.6f);
        Image[] marks = new Image[5];
        string[] tools = { "Sim1", "Sim2", "Sim3", "SimChin", "MoveTool" };
        Color[] colours = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 0.6f, 0), Color.white, Color.white };
        // The tools stack down the left panel at y 2, 0.9, -0.2, -1.3 and -2.4; each calls
        // GameManeger's Click with its name and carries the "Tool" tag.
        for (int i = 0; i < tools.Length; i++)
        {
            Button tool = Button(tools[i], leftPanel.transform, 0, 2 - i * 1.1f, game, "Click", tools[i], "Tool");
            // The first three marks have no sprite and are tinted red, blue and green; SimChin and
            // MoveTool get a sprite named after the tool and stay white.
            marks[i] = Image(tools[i] + "Mark", tool.transform, 0.3f, 0, 0.3f, 0.3f, i < 3 ? null : tools[i]);
            marks[i].color = colours[i];
        }
        // a1 to a5 follow the tools array's order.
        game.a1 = marks[0]; game.a2 = marks[1]; game.a3 = marks[2]; game.a4 = marks[3]; game.a5 = marks[4];

        ConnectPointsWithCubeMesh wire = Make("Wire", null, 0, 0).AddComponent<ConnectPointsWithCubeMesh>();
        // The Lighting template has an Animator and a fully transparent SpriteRenderer.
        GameObject lighting = Player.Prefab(Make("Lighting", null, 0, 0, "Lighting"));
        lighting.AddComponent<Animator>();
        lighting.AddComponent<SpriteRenderer>().color = Color.clear;
        wire.lighting = lighting;
        // The Sim template is tagged "empety" and carries Empety and Sims; clicking an instance
        // calls Sims.Distroy.
        GameObject sim = Player.Prefab(Make("Sim", null, 0, 0, "empety"));
        sim.AddComponent<Empety>();
        On(sim, EventTriggerType.PointerClick, sim.AddComponent<Sims>(), "Distroy");
        wire.empety = sim;
        wire.mat = new Material { name = "WireMaterial" };
        // Part looks Holder up by name, so LevelFrame must run before any Part is made.
        Make("Holder", null, 0, 0);
    }

    /// <summary>A wire end: an Empety point with its event trigger, image and trigger collider.</summary>
    public static Empety Point(string name, Transform parent, float x, float y)
    {
        // A point is a 0.4 by 0.4 image with the "point" sprite and the "empety" tag; its trigger
        // collider has the same size.
        Image image = Image(name, parent, x, y, 0.4f, 0.4f, "point", "empety");
        // The EventTrigger starts with no entries.
        image.gameObject.AddComponent<EventTrigger>();
        BoxCollider2D box = image.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(0.4f, 0.4f);
        return image.gameObject.AddComponent<Empety>();
    }

    /// <summary>A part that the move tool drags.</summary>
    public static GameObject Part(string name, float x, float y, string tag = null)
    {
        // GameObject.Find returns null when no active Holder exists, and .transform then throws
        // NullReferenceException.
        GameObject part = Make(name, GameObject.Find("Holder").transform, x, y, tag);
        Move move = part.AddComponent<Move>();
        // All three drag entries land on one EventTrigger through On.
        On(part, EventTriggerType.BeginDrag, move, "StartDrag");
        On(part, EventTriggerType.Drag, move, "drag");
        On(part, EventTriggerType.EndDrag, move, "endDrag");
        return part;
    }

    /// <summary>The power source: "nol" below, "faz" above.</summary>
    public static PowerSource Power(float x, float y)
    {
        // The source sits at the root rather than under Holder and, unlike a Part, gets no Move or
        // drag entries.
        PowerSource power = Image("PowerSource", null, x, y, 0.8f, 1, "power").gameObject.AddComponent<PowerSource>();
        power.p1 = Point("Nol", power.transform, 0, -1).gameObject;
        power.p2 = Point("Faz", power.transform, 0, 1).gameObject;
        // Both source points are marked as sources.
        power.p1.GetComponent<Empety>().isSource = power.p2.GetComponent<Empety>().isSource = true;
        return power;
    }

    public static LampScript Lamp(float x, float y)
    {
        // The lamp is a Part tagged "Lamp"; the bulb image is a child at its centre, with the two
        // points one unit above and below.
        GameObject part = Part("Lamp", x, y, "Lamp");
        LampScript lamp = Image("LampBulb", part.transform, 0, 0, 0.8f, 0.8f, "lampOff").gameObject.AddComponent<LampScript>();
        lamp.on1 = Sprite("lampOn1");
        lamp.on2 = Sprite("lampOn2");
        // off is the very Sprite the bulb starts with.
        lamp.off = lamp.GetComponent<Image>().sprite;
        lamp.point1 = Point("LampPoint1", part.transform, 0, 1).gameObject;
        lamp.point2 = Point("LampPoint2", part.transform, 0, -1).gameObject;
        return lamp;
    }

    /// <summary>Level 1: a power source and a lamp, won by wiring each source point to the lamp.</summary>
    public static void Level1()
    {
        // LevelFrame comes first so that Holder exists when Lamp makes its Part.
        LevelFrame();
        Power(-4, 0);
        Lamp(4, 0);
        // The Level1 component is added last, after the source and lamp exist.
        Make("Level", null, 0, 0).AddComponent<Level1>();
    }
}
