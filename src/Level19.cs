/*
 * Checks a level with one "KlidTabdil" switch and one lamp. When GameManeger.canChekLevel is
 * raised, Update clears it and starts ienum, which clicks the SwitchTabdil once and requires the
 * lamp to end in the opposite state. The public click method also swaps an Image between two
 * sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level19 : MonoBehaviour
{

    public GameObject[] Lamps;
    bool condition = false;
    public Sprite i1;
    public Sprite i2;
    public Image img;

    // Update is called once per frame
    void Update()
    {
        if (GameManeger.canChekLevel)
        {
            condition = true;
            GameManeger.canChekLevel = false;
            StartCoroutine(ienum());
        }
    }
    IEnumerator ienum()

    {
        yield return new WaitForSeconds(1f);
        // Lamps are looked up here, after the 1 second wait, rather than in a setup step.
        Lamps = GameObject.FindGameObjectsWithTag("Lamp");
        if (GameObject.FindGameObjectWithTag("KlidTabdil") && Lamps.Length == 1)
        {
           SwitchTabdil klidt = GameObject.FindGameObjectWithTag("KlidTabdil").GetComponentInChildren<SwitchTabdil>();
            // The lamp's state before the click decides which result counts; for example, if it
            // was lit before, it must be dark after.
            if (Lamps[0].GetComponentInChildren<LampScript>().lampOn)
            {
                klidt.click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (!Lamps[0].GetComponentInChildren<LampScript>().lampOn);
            }
            else
            {
                klidt.click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (Lamps[0].GetComponentInChildren<LampScript>().lampOn);
            }

            yield return new WaitForSeconds(1f);
        }
        else
        {
            condition = false;
        }

        if (condition)
        {
            GameManeger.win = true;
        }
        else
        {
            GameManeger.loose = true;
        }
    }

    public void click()
    {
        // Any sprite other than i1, including i2 or null, is replaced by i1.
        if (img.sprite == i1)
        {
            img.sprite = i2;
        }
        else
        {
            img.sprite = i1;
        }
    }
}
