/*
 * Runs one level scene: it wires up the shared panels, restyles the canvas, tracks the selected
 * drawing tool through static flags, and turns the static win and loose flags into the pass and
 * fail panels, saving progress on a win. Other code raises win or loose, and Update consumes each
 * flag once. PlayClick starts fadeRun, which hides every active "Panel" object and later sets
 * canChekLevel. PlayOfFail reverses this through fadeForFail using the same stored array, so it
 * relies on fadeRun having run first. The panel buttons reset Time.timeScale to 1 before acting,
 * because Pause sets it to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManeger : MonoBehaviour
{
    //0000000000000000000000000000000000000000000000000000000000000000000

    public static GameManeger instanse;
    /// <summary>
    /// False during the first 2.8 seconds of fadeRun (1.8 + 1).
    /// </summary>
    public static bool turnOnTest = true;
    /// <summary>
    /// Set once fadeRun's fade-out finishes; nothing here clears it.
    /// </summary>
    public static bool half = false;
    public GameObject loadinScreen;
    public Image icon;
    /// <summary>
    /// In Click, a1 to a3 supply the tool colour and a4 and a5 the icon sprite.
    /// </summary>
    public Image a1;
    public Image a2;
    public Image a3;
    public Image a4;
    public Image a5;
    public GameObject panel;
    public Animator canvas;
    private GameObject helpPanel;
    private GameObject passPanel;
    private GameObject failPanel;
    private GameObject pausePanel;
    private GameObject[] Tools;
    /// <summary>
    /// Colour of the selected Sim button, copied from a1, a2 or a3 in Click.
    /// </summary>
    public static Color simColor;
    private Color[] sim1;
    private Color[] sim2;
    private Color[] sim3;
    private Color[] simchin;
    private Color[] moveColor;
    /// <summary>
    /// Raised elsewhere; Update shows the pass panel and clears the flag in the same frame.
    /// </summary>
    public static bool win = false;
    public static bool loose = false;
    /// <summary>
    /// After a Click with a known button name, exactly one of these three flags is true.
    /// </summary>
    public static bool gSimSelected = false;
    public static bool gSimChinSelected = false;
    public static bool gMoveSelected = false;
    /// <summary>
    /// Filled by fadeRun and reused by fadeForFail to turn the same objects back on.
    /// </summary>
    GameObject[] panels;

    //0000000000000000000000000000000000000000000000000000000000000000000

    public static bool canChekLevel;
    // Use this for initialization
    void Start ()
    {
        // Assigned only here, so other scripts can use instanse only after this Start has run.
        instanse = this;
        helpPanel = AllGamePanelsManager.instans.helpPanel;
        passPanel = AllGamePanelsManager.instans.passPanel;
        failPanel = AllGamePanelsManager.instans.failPanel;
        pausePanel = AllGamePanelsManager.instans.pausePanel;

        // Includes inactive children, so hidden panels get the font swap too.
        Component[] texts = canvas.gameObject.GetComponentsInChildren(typeof(RectTransform), true);

        for (int i = 0; i < texts.Length; i++)
        {
            if (texts[i].GetComponent<Text>())
            {
                Text myText = texts[i].GetComponent<Text>();
                // Only Text still using the font named Arial is switched to the ANDLSO font loaded
                // from Resources.
                if (myText.font.name == "Arial")
                {
                    myText.font = Resources.Load<Font>("ANDLSO");
                    myText.fontStyle = FontStyle.Normal;
                }
            }
        }

        if (GameObject.Find("BG"))
        {
            GameObject bg = GameObject.Find("BG");
            bg.transform.localScale = new Vector3(1.554473f, 1.362119f, 1f);
            bg.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("bg");
            bg.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
        }

        // Only active objects tagged Tool are found, and the array stays fixed for the scene;
        // Click loops over it, so Click("Sim1") must come after this line.
        Tools = GameObject.FindGameObjectsWithTag("Tool");
        gSimSelected = false;
        gSimChinSelected = false;
        gMoveSelected = false;
        Click("Sim1");
    }

    public void PlayClick()
    {
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
        }
        gSimChinSelected = false;

        StartCoroutine(fadeRun());

    }

    IEnumerator fadeRun()
    {
        turnOnTest = false;
        panel.SetActive(true);
        canvas.Play("PanelFadeOut");
         // WaitForSeconds runs on scaled time, so pausing during the fade holds the whole
         // sequence.
         yield return new WaitForSeconds(1.8f);
        half = true;

        
        // FindGameObjectsWithTag returns only active objects, so the array holds exactly the
        // panels that were visible and are now hidden.
        panels = GameObject.FindGameObjectsWithTag("Panel");
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(false);
        }
        canvas.Play("PanelFadeIn");
        yield return new WaitForSeconds(1f);

        turnOnTest = true;

        // canChekLevel turns true 4.3 seconds after PlayClick (1.8 + 1 + 1.5).
        yield return new WaitForSeconds(1.5f);
        canChekLevel = true;
        
    }

    // Update is called once per frame
    void Update()
    {

        // Escape acts on the topmost state in this order: close help, resume from pause, leave a
        // pass or fail panel for the menu, otherwise pause.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (helpPanel && helpPanel.activeInHierarchy)
            {
                helpPanel.SetActive(false);
            }     
            else if (pausePanel.activeInHierarchy)
            {
                contin();
            }
            else if (passPanel && passPanel.activeInHierarchy || failPanel && failPanel.activeInHierarchy)
            {
                menuClick();
            }
            else
            {
                Pause();
            }
        }

        if (win)
        {
            win = false;
            passPanel.SetActive(true);
            // Marks the finished level under its scene name; scene names and CorrentLevel must
            // parse as integers for the check below.
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, 1);
   
            // Example: finishing scene "4" with CorrentLevel "4" sets CorrentLevel to "5" and the
            // key "5" to 1, while replaying scene "2" with CorrentLevel "5" changes nothing.
            if (int.Parse(SceneManager.GetActiveScene().name) >= int.Parse(PlayerPrefs.GetString("CorrentLevel")))
            {
                PlayerPrefs.SetString("CorrentLevel", (int.Parse(SceneManager.GetActiveScene().name) + 1).ToString());
                PlayerPrefs.SetInt(PlayerPrefs.GetString("CorrentLevel"), 1);
            }
            SoundManeger.instanse.winMusic.Play();
        }

        if (loose)
        {
            loose = false;
            failPanel.SetActive(true);
            SoundManeger.instanse.looseMusic.Play();
        }
    }

    public void Click(string btn)
    {
        // The button is found by name, so btn must match an active object; its own Images and
        // those of its children become fully opaque.
        Image[] selectImage = GameObject.Find(btn).GetComponentsInChildren<Image>();

        for (int i = 0; i < selectImage.Length; i++)
        {
            selectImage[i].color = new Vector4(selectImage[i].color.r, selectImage[i].color.g, selectImage[i].color.b, 1f);
        }

        switch (btn)
        {
            // Sim buttons hide the icon and give its parent frame the button colour; SimChin and
            // MoveTool show the matching sprite on a white frame. An unknown name changes no flag.
            case "Sim1":
                gSimSelected = true;
                simColor = a1.color;
                gSimChinSelected = false;
                gMoveSelected = false;
                icon.color = new Vector4(1f, 1f, 1f, 0f);
                icon.transform.parent.gameObject.GetComponent<Image>().color = a1.color;
                break;

            case "Sim2":
                gSimChinSelected = false;
                gMoveSelected = false;
                gSimSelected = true;
                simColor = a2.color;
                icon.color = new Vector4(1f, 1f, 1f, 0f);
                icon.transform.parent.gameObject.GetComponent<Image>().color = a2.color;
                break;

            case "Sim3":
                gSimChinSelected = false;
                gMoveSelected = false;
                gSimSelected = true;
                simColor = a3.color;
                icon.color = new Vector4(1f, 1f, 1f, 0f);
                icon.transform.parent.gameObject.GetComponent<Image>().color = a3.color;
                break;

            case "SimChin":
                gSimChinSelected = true;
                gMoveSelected = false;
                gSimSelected = false;
                icon.sprite = a4.sprite;
                icon.color = new Vector4(1f, 1f, 1f, 1f);
                icon.transform.parent.gameObject.GetComponent<Image>().color = new Vector4(1f, 1f, 1f, 1f);
                break;

            case "MoveTool":
                gSimChinSelected = false;
                gMoveSelected = true;
                gSimSelected = false;
                icon.sprite = a5.sprite;
                icon.color = new Vector4(1f, 1f, 1f, 1f);
                icon.transform.parent.gameObject.GetComponent<Image>().color = new Vector4(1f, 1f, 1f, 1f);
                break;
        }

        //Change image that we are not selected
        for (int i = 0; i < Tools.Length; i++)
        {
            // Every Tool gets the same tint; the other tools' Images are then dimmed to alpha 0.4,
            // so the chosen one stands out.
            Tools[i].GetComponent<Image>().color = new Vector4(0.2f, 1f, 0.6f, 0.7f);

            if (Tools[i] != GameObject.Find(btn))
            {
                Image[] nonSelectImage = Tools[i].GetComponentsInChildren<Image>();
                for (int w = 0; w < nonSelectImage.Length; w++)
                {
                    nonSelectImage[w].color = new Vector4(nonSelectImage[w].color.r, nonSelectImage[w].color.g, nonSelectImage[w].color.b, 0.4f);
                }
            }
        }

    }

    public void HelpPanelOpen()
    {
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
        }
        helpPanel.SetActive(true);

    }

    public void HelpPanelClose()
    {
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
        }

        helpPanel.SetActive(false);

        print("Close");
    }


    //function of bottons in pass panel-------------------------------
    public void menuClick()
    {
        // Undoes the 0 time scale set by Pause, which would otherwise carry into the next scene.
        Time.timeScale = 1;

        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
            // The music swap happens only when sound is on.
            SoundManeger.instanse.gamePlayMusic.Stop();
            SoundManeger.instanse.PlayBg();
        }

        Loading.instanse.LoadScreen("MainMenu");


    }

    public void restartClick()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();

            if (!SoundManeger.instanse.gamePlayMusic.isPlaying)
            {
                SoundManeger.instanse.gamePlayMusic.Play();
            }
        }

        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
        }
        Loading.instanse.LoadScreen(SceneManager.GetActiveScene().name);
    }

    public void nextClick()
    {
        Time.timeScale = 1;

        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();

            if (!SoundManeger.instanse.gamePlayMusic.isPlaying)
            {
                SoundManeger.instanse.gamePlayMusic.Play();
            }
        }

        // The scene name must be an integer; scene "7" leads to scene "8".
        int nextLevelName = int.Parse(SceneManager.GetActiveScene().name) + 1;
        print(nextLevelName.ToString());
        Loading.instanse.LoadScreen(nextLevelName.ToString());
    }

    /// <summary>
    /// Hides the pass panel, plays FadeIn and loads the given scene after half a second.
    /// </summary>
    IEnumerator Fade(string levelName)
    {
        passPanel.SetActive(false);
        canvas.Play("FadeIn");
        yield return new WaitForSeconds(0.5f);
        Loading.instanse.LoadScreen(levelName);
    }
    //----------------------------------------------------------------

    //function of bottons in pause panel------------------------------
    public void contin()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();

            if (!SoundManeger.instanse.gamePlayMusic.isPlaying)
            {
                SoundManeger.instanse.gamePlayMusic.Play();
            }
        }
        pausePanel.SetActive(false);
    }

    /// <summary>
    /// Pause opens the panel and stops time until a way out of the panel sets timeScale back to 1.
    /// It does not check SoundOn.
    /// </summary>
    public void Pause()
    {
        SoundManeger.instanse.click.Play();
        pausePanel.SetActive(true);
        Time.timeScale = 0;
    }


    //----------------------------------------------------------------
    public void PlayOfFail()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();

            if (!SoundManeger.instanse.gamePlayMusic.isPlaying)
            {
                SoundManeger.instanse.gamePlayMusic.Play();
            }
        }
        StartCoroutine(fadeForFail());
    }

    /// <summary>
    /// Needs panels from an earlier fadeRun; it turns those objects back on, clears canChekLevel
    /// and reselects Sim1, restoring the layout from before play.
    /// </summary>
    IEnumerator fadeForFail()
    {
        failPanel.SetActive(false);
        panel.SetActive(true);
        canvas.Play("PanelFadeOut");
        // This fade-out lasts 1.2 seconds, against 1.8 in fadeRun.
        yield return new WaitForSeconds(1.2f);

        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(true);
        }
        canvas.Play("PanelFadeIn");
        yield return new WaitForSeconds(1f);
        canChekLevel = false;
        panel.SetActive(false);

        Click("Sim1");
    }
}
