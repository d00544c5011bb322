/*
 * Each click shows the pressed sprite and activates simP for 1.3 s, then restores the sprite,
 * hides simP and retags it "empety". The click clip plays when SoundOn is 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelButton : MonoBehaviour
{

    public GameObject simP;
    public Sprite DokmeOnP;
    public Sprite DokmeOffP;
    void Start()
    {

        // Runs one click at start, so simP begins shown and is hidden after 1.3 s.
        ClickP();

    }

    public void ClickP()
    {

        StartCoroutine(open());

        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
        }

    }

    IEnumerator open()
    {

        gameObject.GetComponent<Image>().sprite = DokmeOnP;
        simP.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        gameObject.GetComponent<Image>().sprite = DokmeOffP;
        simP.SetActive(false);
        simP.tag = "empety";
    }
}
