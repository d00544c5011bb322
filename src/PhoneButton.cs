/*
 * Each click shows the pressed sprite and activates sim for 1.3 s, then restores the sprite, hides
 * sim and retags it "empety". The click clip plays when SoundOn is 1. Start runs one click, so sim
 * begins shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PhoneButton : MonoBehaviour
{
    public GameObject sim;
    public Sprite DokmeOn;
    public Sprite DokmeOff;
    public bool open = false;


    void Start()
    {
        Click();
    }

    public void Click()
    {
        StartCoroutine(opening());

        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundManeger.instanse.click.Play();
        }

    }

    IEnumerator opening()
    {

        gameObject.GetComponent<Image>().sprite = DokmeOn;
        sim.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        gameObject.GetComponent<Image>().sprite = DokmeOff;
        sim.SetActive(false);
        sim.tag = "empety";
    }

}
