/*
 * Covers the main menu: first-launch defaults, the sound and vibration toggles and their
 * persistence, the options and info panels, links, quitting, the loading screen, the endless-level
 * purchase, line drawing and the fade loader. Persistence tests call Fresh between two StartGame
 * calls; this clears the world and the statics but keeps PlayerPrefs, so the second launch shows
 * what the first one saved. App looks up the AppManeger object anew on each access and so follows
 * the loaded scene, while Sound reads the static instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : World
{
    static AppManeger App => Find("AppManeger").GetComponent<AppManeger>();
    static SoundManeger Sound => SoundManeger.instanse;

    [Fact]
    public void FirstLaunchTurnsSoundAndVibrationOnAndPlaysTheIntroOnce()
    {
        // The handler is attached only after StartGame, so the count sees only later store
        // initializations; zero means returning to the menu does not initialize the store again.
        int storeStarts = 0;
        StartGame();
        Soomla.Store.StoreEvents.OnSoomlaStoreInitialized += () => storeStarts++;

        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vibre"));
        // A first launch plays TanxAnimation. After Fresh and a second start the state is
        // MainMenuText, so the intro runs once per saved prefs, not once per process.
        Assert.Equal("TanxAnimation", App.anim.state);
        Assert.True(Sound.bgMusic.isPlaying);
        Assert.Single(log, l => l.Contains("initializeAdad"));
        Assert.Single(log, l => l.Contains("createBannerAds"));

        Tap("Play");
        Player.Wait(2);
        Tap("Back");
        Player.Wait(2);
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(0, storeStarts);
        // Coming back to the main menu creates banner ads again, giving two log lines, while ad
        // initialization still logs only once in the run.
        Assert.Single(log, l => l.Contains("initializeAdad"));
        Assert.Equal(2, log.Count(l => l.Contains("createBannerAds")));

        Fresh();
        StartGame();
        Assert.Equal("MainMenuText", App.anim.state);
    }

    [Fact]
    public void SoundOffMutesEverySourceAcrossARestartAndOnRestoresTheTable()
    {
        StartGame();
        Tap("Options");
        Tap("Sound");

        // Sound off means every AudioSource on the sound manager has volume 0, not just a stopped
        // background track.
        Assert.All(Sound.GetComponents<AudioSource>(), a => Assert.Equal(0, a.volume));
        Assert.False(Sound.bgMusic.isPlaying);
        Assert.Equal("Off", TextOf("SoundText"));
        Assert.Equal("soundOff", Find("Sound").GetComponent<Image>().sprite.name);

        Fresh();
        StartGame();
        // The value 0 comes from the prefs saved before Fresh, and every source starts muted on
        // the second launch.
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        Assert.All(Sound.GetComponents<AudioSource>(), a => Assert.Equal(0, a.volume));
        Tap("Options");
        Tap("Sound");

        // Turning sound back on restores a fixed per-source volume table in component order, with
        // the first source left at 0; reordering the AudioSource components would break this
        // comparison.
        Assert.Equal(new[] { 0f, 0.124f, 0.699f, 0.677f, 0.697f, 0.408f, 0.021f, 0.486f, 1, 1, 1, 1 }, Sound.GetComponents<AudioSource>().Select(a => a.volume));
        Assert.True(Sound.bgMusic.isPlaying);
        Assert.Equal("On", TextOf("SoundText"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
    }

    [Fact]
    public void VibrationToggleIsKeptAcrossARestart()
    {
        StartGame();
        Tap("Options");
        Tap("Vibration");
        Assert.Equal(0, PlayerPrefs.GetInt("Vibre"));
        Assert.Equal("Off", TextOf("VibreText"));
        // The vibration button reuses the soundOff and soundOn sprites to show its state.
        Assert.Equal("soundOff", Find("Vibration").GetComponent<Image>().sprite.name);

        Fresh();
        StartGame();
        Tap("Options");
        // After the restart the Off text comes from the saved Vibre value of 0.
        Assert.Equal("Off", TextOf("VibreText"));
        Tap("Vibration");
        Assert.Equal(1, PlayerPrefs.GetInt("Vibre"));
        Assert.Equal("soundOn", Find("Vibration").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void OptionsPanelShowsTheCurrentStateAndCloses()
    {
        StartGame();
        Tap("Options");
        Tap("Sound");
        Tap("CloseOptions");
        Assert.Null(GameObject.Find("OptionsPanel"));

        // Both labels are overwritten with "?" to prove that opening the panel rewrites them from
        // the current state.
        App.soundText.text = App.vibreText.text = "?";
        Tap("Options");
        Assert.Equal("Off", TextOf("SoundText"));
        Assert.Equal("On", TextOf("VibreText"));
        Assert.Equal("soundOn", Find("Vibration").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void InfoPanelOpensAndClosesAndIconsAlternate()
    {
        StartGame();
        Tap("Info");
        Assert.NotNull(GameObject.Find("InfoPanel"));
        Tap("CloseInfo");
        Assert.Null(GameObject.Find("InfoPanel"));

        // Each tap on Icons alternates between two animation states, starting with IconsShow.
        Tap("Icons");
        Assert.Equal("IconsShow", App.anim.state);
        Tap("Icons");
        Assert.Equal("IconsShowB", App.anim.state);
        Tap("Icons");
        Assert.Equal("IconsShow", App.anim.state);
    }

    [Fact]
    public void RateAndChannelOpenTheirLinks()
    {
        StartGame();
        Tap("Rate");
        Tap("Telegram");
        // Link opening is checked through log lines that begin with OpenURL.
        Assert.Contains("OpenURL bazaar://details?id=com.example.game", log);
        Assert.Contains("OpenURL https://telegram.me/ExampleChannel", log);
    }

    [Fact]
    public void ExitAndTheBackKeyEndTheProgram()
    {
        StartGame();
        Tap("Exit");
        // The quit is observed through Player.quit, for both the Exit button and the Escape key.
        Assert.True(Player.quit);

        Fresh();
        StartGame();
        Player.Key(KeyCode.Escape);
        Assert.True(Player.quit);
    }

    [Fact]
    public void PlayShowsTheLoadingProgressThenTheLevelMenuAndKeepsOneLoaderAndSoundManager()
    {
        StartGame();
        Loading loading = Loading.instanse;
        SoundManeger sound = SoundManeger.instanse;
        Tap("Play");
        Assert.Equal("Loading 0 %", TextOf("LoadingText"));
        var seen = new List<(string, float)>();
        // Frames are stepped one at a time while the main menu is active, recording the loading
        // text and bar width each frame so the 30 % and 60 % steps can be found. The bar's x scale
        // is the percentage over 100, e.g. 60 % gives 0.6.
        while (Scene == "MainMenu")
        {
            Player.Frame();
            seen.Add((loading.text.GetComponent<Text>().text, loading.progressBar.transform.localScale.x));
        }

        Assert.Contains(("Loading 30 %", 0.3f), seen);
        Assert.Contains(("Loading 60 %", 0.6f), seen);
        Player.Frame();
        // One frame after the scene switch, the loader's background, text and bar are all hidden.
        Assert.False(loading.background.activeSelf || loading.text.activeSelf || loading.progressBar.activeSelf);
        Assert.NotNull(GameObject.Find("LevelsManeger"));

        Tap("Back");
        // Tapping Back resets the bar's scale to 0 at once, before any waiting.
        Assert.Equal(0, loading.progressBar.transform.localScale.x);
        Player.Wait(2);
        Assert.Equal("MainMenu", Scene);
        // The loader and sound manager carry across scene loads as the same instances, and a
        // second copy from reloading the main menu would fail the Single checks.
        Assert.True(loading == Loading.instanse && sound == SoundManeger.instanse);
        Assert.Single(Object.FindObjectsOfType<Loading>());
        Assert.Single(Object.FindObjectsOfType<SoundManeger>());
    }

    [Fact]
    public void BuyingTheEndlessLevelUnpaidChangesNothing()
    {
        StartGame();
        Tap("BuyInfin");
        Assert.Equal(0, PlayerPrefs.GetInt("BinahaiatIsBuyed"));
        Assert.True(Find("BuyInfin").GetComponent<Button>().interactable);
        // An unpaid purchase leaves the prefs value at 0, the button usable and the banners
        // untouched.
        Assert.DoesNotContain(log, l => l.Contains("disableBannerAds"));
    }

    [Fact]
    public void BuyingTheEndlessLevelPaidDisablesTheButtonAndTheBanner()
    {
        StartGame();
        Soomla.Store.StoreInventory.Paid = true;
        Tap("BuyInfin");
        // A paid purchase stores 5, disables the button and logs disableBannerAds. After a restart
        // the saved value keeps the button disabled, and no error is logged.
        Assert.Equal(5, PlayerPrefs.GetInt("BinahaiatIsBuyed"));
        Assert.False(Find("BuyInfin").GetComponent<Button>().interactable);
        Assert.Contains(log, l => l.Contains("disableBannerAds"));

        Fresh();
        StartGame();
        Assert.False(Find("BuyInfin").GetComponent<Button>().interactable);
        Assert.DoesNotContain(log, l => l.StartsWith("error:"));
    }

    [Fact]
    public void PressingAndMovingOnTheMenuDrawsARedLine()
    {
        StartGame();
        // Wire presses at (2, -2), moves to (5, -3) and releases. Every point of the drawn line
        // must stay between x 2 and 5, and the last point must be at x 5 to two decimal places.
        Wire(2, -2, 5, -3);

        LineRenderer line = Find("LineTemplate(Clone)").GetComponent<LineRenderer>();
        Assert.Equal(Color.red, line.startColor);
        Assert.True(line.positions.Count > 10);
        Assert.All(line.positions, p => Assert.InRange(p.x, 2, 5));
        Assert.Equal(5, line.positions[^1].x, 2);
        // At least one of the three decor lines must have turned about z.
        Assert.Contains(new[] { "DecorLine1", "DecorLine2", "DecorLine3" }, n => Find(n).transform.rotation.eulerAngles.z != 0);
    }

    [Fact]
    public void FadeLoaderLoadsByIndexOrNameAndIgnoresARepeatWhileFading()
    {
        StartGame();
        LoadingScreen fade = LoadingScreen.instanse;
        // Index 1 loads LevelsMenu here. The fade image shows in FadeIn, the scene has changed by
        // 0.6 s and the image is hidden again 0.5 s later.
        fade.LoadLevelWithFade(1);
        Assert.True(fade.Image.activeSelf);
        Assert.Equal("FadeIn", fade.canvas.state);
        Player.Wait(0.6f);
        Assert.Equal("LevelsMenu", Scene);
        Assert.Equal("FadeOut", fade.canvas.state);
        Player.Wait(0.5f);
        Assert.False(fade.Image.activeSelf);

        fade.LoadLevelWithFade("MainMenu");
        Player.Wait(0.3f);
        // The second call comes 0.3 s into the first fade and is ignored. The Marker made after
        // the first load survives the next second, which a second load would have destroyed.
        fade.LoadLevelWithFade("MainMenu");
        Player.Wait(0.3f);
        Assert.Equal("MainMenu", Scene);
        var marker = new GameObject("Marker");
        Player.Wait(1);
        Assert.True(marker);
        Assert.False(fade.Image.activeSelf);
    }
}
