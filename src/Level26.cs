/*
 * Verifies a circuit of one KlidSalibi switch and one lamp. On each canChekLevel signal Update
 * starts ienum, which clicks the KlidSalibi switch twice and requires the lamp to toggle both
 * times before setting GameManeger.win or GameManeger.loose. A separate public click method swaps
 * the sprite shown by img.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level26 : MonoBehaviour
{
    public GameObject[] Lamps;
    bool codition;
    public Sprite i1;
    public Sprite i2;
    public Image img;
    
    private void Update()
    {
        if (GameManeger.canChekLevel)
        {
            this.codition = true;
            GameManeger.canChekLevel = false;
            this.StartCoroutine(this.ienum());
        }
    }

    IEnumerator ienum()
    {
        yield return new WaitForSeconds(1);
        this.Lamps = GameObject.FindGameObjectsWithTag("Lamp");
        GameObject[] klidTabdils = GameObject.FindGameObjectsWithTag("KlidTabdil");
        GameObject[] klidSalibis = GameObject.FindGameObjectsWithTag("KlidSalibi");
        // Exactly one KlidSalibi and one lamp are required; any other count loses without
        // clicking.
        if (klidSalibis.Length == 1 && this.Lamps.Length == 1)
        {
            // r keeps the lamp state from before each click, so the test passes from either
            // starting state as long as the lamp differs afterwards.
            bool r = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            klidSalibis[0].GetComponentInChildren<Salibi>().click();
            yield return new WaitForSeconds(1.5f);
            // Each test is combined with the result so far, so every click must toggle the lamp.
            this.codition = this.codition && r != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;

            r = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            klidSalibis[0].GetComponentInChildren<Salibi>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && r != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;

            yield return new WaitForSeconds(1);
        }
        else
        {
            this.codition = false;
        }

        if (this.codition)
            GameManeger.win = true;
        else
            GameManeger.loose = true;
    }

    public void click()
    {
        // Toggles between i1 and i2; a current sprite that is neither becomes i1.
        if (this.img.sprite == this.i1)
            this.img.sprite = this.i2;
        else
            this.img.sprite = this.i1;
    }
}
