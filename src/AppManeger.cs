/*
 * Drives the main menu. On load it writes first-launch PlayerPrefs defaults, applies the
 * ad-removal and sound settings, initializes the Soomla store once per process and plays the intro
 * animations; its public handlers then serve the menu buttons. Sound and vibration are stored as
 * PlayerPrefs ints where 1 means on. Sound and Vibre flip these values and update the matching
 * text and sprite, and OpenOptionsPanel redraws both from the stored values. Awake runs before
 * Start, so the defaults written on first launch are already in place when Start reads SoundOn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AppManeger : MonoBehaviour
{

    public GameObject buyBtn;
    public Animator anim;
    public Image sound;
    public Image vibre;
    public Sprite soundOn;
    public Sprite soundOff;
    /// <summary>
    /// Static, so it keeps its value when the menu scene is loaded again within the same process.
    /// This stops the store from being initialized a second time.
    /// </summary>
    public static bool started;
    public GameObject optionsPanel;
    public Text soundText;
    public Text vibreText;
    public GameObject infoPanel;
    bool IconsIsOff = true;

    /// <summary>
    /// Static, and created together with the store initialization, so the handler object stays
    /// referenced after Start returns.
    /// </summary>
    static Soomla.Store.Example.ExampleEventHandler handler = null;

    // Use this for initialization
    void Start()
    {
        LevelsManeger.musicGameIsReducing = false;
        
        if (!started)
        {
            started = true;
            handler = new Soomla.Store.Example.ExampleEventHandler();
            Soomla.Store.SoomlaStore.Initialize(new Soomla.Store.Example.MuffinRushAssets());
        }

        // A missing key reads as 0, but Awake has already stored 1 on first launch, so a fresh
        // install starts with sound on and music playing.
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            if(!SoundManeger.instanse.bgMusic.isPlaying)
                SoundManeger.instanse.bgMusic.Play();
            SoundManeger.instanse.UnMuteSound();
        }
        else
        {
            SoundManeger.instanse.MuteSound();
        }

        if (PlayerPrefs.GetInt("FirstForTan") != 1)
        {
            PlayerPrefs.SetInt("FirstForTan", 1);
            anim.Play("TanxAnimation");
        }
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    private void Awake()
    {
        
        // Only the exact stored value 5 is treated as bought. When it matches, banner ads are
        // disabled and the buy button is greyed out.
        if (PlayerPrefs.GetInt("BinahaiatIsBuyed") == 5)
        {
            GameObject.Find("AdadPlugin").GetComponent<AdadPlugin>().DisableBannerAds();
            buyBtn.GetComponent<Button>().interactable = false;
        }

        anim.Play("MainMenuText");

        if (PlayerPrefs.GetInt("FirstForMusic") != 1)
        {
            PlayerPrefs.SetInt("FirstForMusic", 1);
            PlayerPrefs.SetInt("SoundOn", 1);
            PlayerPrefs.SetInt("Vibre", 1);
        }
    }

    public void RemoveAdds()
    {
        buyBtn.GetComponent<Button>().interactable = false;
        GameObject.Find("AdadPlugin").GetComponent<AdadPlugin>().DisableBannerAds();
    }

    public void Play()
    {
        Loading.instanse.LoadScreen("LevelsMenu");

        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
        }
    }

    public void Exit()
    {
        Application.Quit();

        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
        }
    }

    public void rate()
    {
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
        }

        Application.OpenURL("bazaar://details?id=com.example.game");
    }

    public void Sound()
    {
        // The click plays before the toggle, and only while sound is still on. As a result,
        // turning sound off gives audible feedback and turning it on plays none.
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
        }

        if (PlayerPrefs.GetInt("SoundOn") == 0)
        {
            SoundManeger.instanse.UnMuteSound();
            soundText.text = "On";
            SoundManeger.instanse.bgMusic.Play();
            PlayerPrefs.SetInt("SoundOn", 1);
            sound.sprite = soundOn;
        }
        else
        {
            soundText.text = "Off";
            SoundManeger.instanse.MuteSound();
            SoundManeger.instanse.bgMusic.Pause();
            PlayerPrefs.SetInt("SoundOn", 0);
            sound.sprite = soundOff;
        }
    }

    /// <summary>
    /// Only flips the stored flag and its on/off display, reusing the sound sprites; nothing here
    /// makes the device vibrate.
    /// </summary>
    public void Vibre(){
        if (PlayerPrefs.GetInt("Vibre") == 1)
        {
            vibreText.text = "Off";
            vibre.sprite = soundOff;
            PlayerPrefs.SetInt("Vibre", 0);
        }
        else
        {
            vibreText.text = "On";
            vibre.sprite = soundOn;
            PlayerPrefs.SetInt("Vibre", 1);
        }
    }

    public void OpenOptionsPanel()
    {
        SoundManeger.instanse.click.Play();
        optionsPanel.SetActive(true);
        if(PlayerPrefs.GetInt("Vibre") == 1)
        {
            vibre.sprite = soundOn;
            vibreText.text = "On";
        }
        else
        {
            vibreText.text = "Off";
            vibre.sprite = soundOff;
        }
        if (PlayerPrefs.GetInt("SoundOn") == 0)
        {
            soundText.text = "Off";
            sound.sprite = soundOff;
        }
        else
        {
            sound.sprite = soundOn;
            soundText.text = "On";
        }
    }
    public void CloseOptionsPanel()
    {
        SoundManeger.instanse.click.Play();
        optionsPanel.SetActive(false);
    }

    public void GoToTelegram()
    {
        Application.OpenURL("https://telegram.me/ExampleChannel");
    }

    public void OpenInfoPanel()
    {
        infoPanel.SetActive(true);
    }

    public void CloseInfoPanel()
    {
        infoPanel.SetActive(false);
    }

    /// <summary>
    /// IconsIsOff starts true, so the first call plays IconsShow, the second plays IconsShowB, and
    /// the two alternate after that.
    /// </summary>
    public void ShowIcons()
    {
        if (IconsIsOff)
        {
            anim.Play("IconsShow");
            IconsIsOff = false;
        }
        else
        {
            anim.Play("IconsShowB");
            IconsIsOff = true;
        }
    }

    public void BuyInfin()
    {
        Soomla.Store.StoreInventory.BuyItem("buyInfintiveLevel");
    }
}
