/*
 * Gives the in-game UI buttons a single component to call. Most handlers forward straight to the
 * static GameManeger.instanse. The solve flow is different: it checks a per-scene PlayerPrefs flag
 * and either shows solvePanel or starts a Soomla store purchase. Awake publishes this component
 * through the static instans field and writes the active scene name into text placeholders.
 * DonePurchase sets the per-scene flag and reruns Solve, so for that scene Solve takes the panel
 * branch from then on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AllGamePanelsManager : MonoBehaviour {


    /// <summary>
    /// Assigned in Awake, so it holds whichever instance ran Awake last.
    /// </summary>
    public static AllGamePanelsManager instans;

    public GameObject helpPanel;
    public GameObject pausePanel;
    public GameObject passPanel;
    public GameObject failPanel;
    public GameObject solvePanel;
    

    void Awake()
    {
        instans = this;

        // The true argument includes inactive objects, so placeholders on hidden panels are also
        // found. Any Text whose content is exactly "1" is replaced with the scene name.
        Component[] texts = this.GetComponentsInChildren(typeof(RectTransform), true);

        for (int i = 0; i < texts.Length; i++)
        {
            if (texts[i].GetComponent<Text>() && texts[i].GetComponent<Text>().text == "1")
            {
                texts[i].GetComponent<Text>().text = SceneManager.GetActiveScene().name;
            }
        }
    }

	// Use this for initialization
	void Start () {
		
	}
    public void DonePurchase()
    {
        // The key is built per scene: a scene named "L3" gives "solvePayedL3". A purchase
        // therefore only unlocks the solution for the scene that was active at the time.
        PlayerPrefs.SetInt("solvePayed" + SceneManager.GetActiveScene().name, 1);
        Solve();
    }
        
    #region in game
    
    public void HelpPanelOpen()
    {
        GameManeger.instanse.HelpPanelOpen();
    }
    public void HelpPanelClose()
    {
        GameManeger.instanse.HelpPanelClose();
    }

    public void menuClick()
    {
        GameManeger.instanse.menuClick();
    }

    public void restartClick()
    {
        GameManeger.instanse.restartClick();
    }

    public void nextClick()
    {
        GameManeger.instanse.nextClick();
    }

    public void contin()
    {
        GameManeger.instanse.contin();
    }

    public void Pause()
    {
        GameManeger.instanse.Pause();
    }

    public void PlayOfFail()
    {
        GameManeger.instanse.PlayOfFail();
    }


    public void Solve()
    {
        if (PlayerPrefs.GetInt("solvePayed" + SceneManager.GetActiveScene().name) == 1)
        {
            solvePanel.SetActive(true);
            SoundManeger.instanse.click.Play();
        }
        else
        {
            Soomla.Store.StoreInventory.BuyItem("solveLevels");
            SoundManeger.instanse.click.Play();
        }
    }
    public void closeSolvePanel()
    {
        solvePanel.SetActive(false);
        SoundManeger.instanse.click.Play();
    }
    #endregion

}
