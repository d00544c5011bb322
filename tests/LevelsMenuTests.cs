/*
 * Drives the levels menu through World's helpers. Each test opens the menu from a started game,
 * taps buttons by object name and advances simulated time with Player.Wait. It then checks the
 * scene name, PlayerPrefs keys, sound-manager sources and static flags. The three static helpers
 * each read one level icon by its object name. The tests rely on each tap finishing its scene load
 * within the waits given, so shortening a wait can leave Scene on the previous menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelsMenuTests : World
{
    /// <summary>
    /// Two seconds of simulated time is what these tests allow for the Play tap's scene change, and
    /// the assertion fails at once if the menu did not open.
    /// </summary>
    static void OpenLevelsMenu()
    {
        StartGame();
        Tap("Play");
        Player.Wait(2);
        Assert.Equal("LevelsMenu", Scene);
    }

    /// <summary>
    /// An icon counts as locked only when a child image named Lock(Clone) exists and its button is
    /// not interactable; either condition alone gives false.
    /// </summary>
    static bool Locked(string icon) => Find(icon).GetComponentsInChildren<Image>().Any(i => i.name == "Lock(Clone)") && !Find(icon).GetComponent<Button>().interactable;
    /// <summary>
    /// The null-conditional lets an icon without a Text child return null instead of throwing.
    /// </summary>
    static string Label(string icon) => Find(icon).GetComponentInChildren<Text>()?.text;
    static Color Colour(string icon) => Find(icon).GetComponent<Image>().color;

    [Fact]
    public void FirstVisitLocksAllButLevelOneAndALaterVisitKeepsTheProgress()
    {
        OpenLevelsMenu();
        // The first name in Scenes.LevelNames is exempt; with fresh PlayerPrefs every other listed
        // level must be locked.
        Assert.All(Scenes.LevelNames.Skip(1), name => Assert.True(Locked(name)));
        Assert.Equal("1", Label("1"));
        Assert.Equal(new Color(1, 0, 0, 1), Colour("1"));
        Assert.Equal("1", PlayerPrefs.GetString("CorrentLevel"));
        // The key "∞" already reads 1 after the first visit, although nothing was bought.
        Assert.Equal(1, PlayerPrefs.GetInt("∞"));

        // Progress is faked by writing the prefs directly (key "3" set to 1, CorrentLevel set to
        // "3"), then the menu is left and reopened so it reads them anew.
        PlayerPrefs.SetInt("3", 1);
        PlayerPrefs.SetString("CorrentLevel", "3");
        Tap("Back");
        Player.Wait(2);
        Tap("Play");
        Player.Wait(2);

        // After reopening, level 1 changes colour and level 3 takes the red that level 1 had, so
        // red follows CorrentLevel; level 4 stays locked.
        Assert.Equal(new Color(0, 0.06274509f, 1, 1), Colour("1"));
        Assert.Equal("1", Label("1"));
        Assert.Equal(new Color(1, 0, 0, 1), Colour("3"));
        Assert.Equal("3", Label("3"));
        Assert.True(Locked("4"));
        Assert.Equal("3", PlayerPrefs.GetString("CorrentLevel"));
    }

    [Fact]
    public void ChoosingALevelWithSoundFadesTheMenuMusicAndStartsTheGameMusic()
    {
        OpenLevelsMenu();
        // The volume is sampled before the tap so the fade can be checked as a drop from this
        // value.
        float volume = SoundManeger.instanse.bgMusic.volume;
        Tap("1");
        Assert.True(SoundManeger.instanse.click.isPlaying);
        Assert.True(LevelsManeger.musicGameIsReducing);
        // At 0.3 s the menu music has dropped but game music has not started; by 0.6 s it plays,
        // and by 2.6 s level 1 is loaded.
        Player.Wait(0.3f);
        Assert.False(SoundManeger.instanse.gamePlayMusic.isPlaying);
        Assert.True(SoundManeger.instanse.bgMusic.volume < volume);
        Player.Wait(0.3f);
        Assert.True(SoundManeger.instanse.gamePlayMusic.isPlaying);
        Player.Wait(2);
        Assert.Equal("1", Scene);
    }

    [Fact]
    public void ChoosingALevelWithSoundOffLoadsItSilently()
    {
        // Sound is turned off first, which is why the fade flag stays false and no game music
        // plays below.
        StartGame();
        Tap("Options");
        Tap("Sound");
        Tap("Play");
        Player.Wait(2);
        Tap("1");
        Player.Wait(2);
        Assert.Equal("1", Scene);
        Assert.False(LevelsManeger.musicGameIsReducing);
        Assert.False(SoundManeger.instanse.gamePlayMusic.isPlaying);
    }

    [Fact]
    public void TheEndlessLevelUnpaidAsksTheStoreAndLoadsNothing()
    {
        OpenLevelsMenu();
        // With StoreInventory.Paid false, the purchase is logged as cancelled and the menu stays.
        // GoflBinahaiat still exists and BinahaiatIsBuyed is 0.
        Tap("∞");
        Player.Wait(2);
        Assert.Equal("LevelsMenu", Scene);
        Assert.Contains(log, l => l.Contains("purchase of buyInfintiveLevel cancelled"));
        Assert.NotNull(GameObject.Find("GoflBinahaiat"));
        Assert.Equal(0, PlayerPrefs.GetInt("BinahaiatIsBuyed"));
    }

    [Fact]
    public void TheEndlessLevelPaidUnlocksAndThenLoads()
    {
        // The "∞" scene is registered against Scenes.LevelFrame first, so the last tap has a scene
        // to load.
        Player.AddScene("∞", Scenes.LevelFrame);
        OpenLevelsMenu();
        Soomla.Store.StoreInventory.Paid = true;
        Tap("∞");
        // A paid purchase stores 5, plays the win music and removes GoflBinahaiat at once, but
        // this tap stays in the menu; only a tap on a later visit loads the scene.
        Assert.Equal(5, PlayerPrefs.GetInt("BinahaiatIsBuyed"));
        Assert.True(SoundManeger.instanse.winMusic.isPlaying);
        Assert.Null(GameObject.Find("GoflBinahaiat"));
        Player.Wait(2);
        Assert.Equal("LevelsMenu", Scene);

        Tap("Back");
        Player.Wait(2);
        Tap("Play");
        Player.Wait(2);
        Assert.Null(GameObject.Find("GoflBinahaiat"));
        Tap("∞");
        Player.Wait(2);
        Assert.Equal("∞", Scene);
    }

    [Fact]
    public void BackButtonAndBackKeyReturnToTheMainMenu()
    {
        OpenLevelsMenu();
        Tap("Back");
        Player.Wait(2);
        Assert.Equal("MainMenu", Scene);

        Tap("Play");
        Player.Wait(2);
        // The Escape key must lead to the same main menu as the Back button.
        Player.Key(KeyCode.Escape);
        Player.Wait(2);
        Assert.Equal("MainMenu", Scene);
    }
}
