/*
 * Runs a timed self-test of a level with three "Klid1" switches and one lamp, driven by
 * GameManeger's half and canChekLevel flags. Update clears each flag after acting on it. The half
 * step clicks every switch whose klidOnOrOff is true. The canChekLevel step sets condition to true
 * and starts ienum, which clicks switches by array index and requires the lamp to be lit after
 * each switch's first click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level14 : MonoBehaviour
{
    public GameObject[] Clids;
    public GameObject[] Lamps;
    bool condition = false;

    // Update is called once per frame
    void Update()
    {
        if (GameManeger.half)
        {
            GameManeger.half = false;
            Clids = GameObject.FindGameObjectsWithTag("Klid1");
            Lamps = GameObject.FindGameObjectsWithTag("Lamp");
            if (Clids.Length == 3)
            {
                for (int i = 0; i < Clids.Length; i++)
                {
                    if (Clids[i].GetComponentInChildren<Switch1>().klidOnOrOff)
                    {
                        Clids[i].GetComponentInChildren<Switch1>().click();
                    }
                }
            }
        }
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
        // Any other count of switches or lamps fails the check without clicking anything.
        if (Clids.Length == 3 && Lamps.Length == 1)
        {
            LampScript lamp1 = Lamps[0].GetComponentInChildren<LampScript>();
            for (int i = 0; i < Lamps.Length; i++)
            {
                condition = condition && !Lamps[i].GetComponentInChildren<LampScript>().lampOn;
            }
            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && lamp1.lampOn;
            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);

            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && lamp1.lampOn;
            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            // Clids[1] has had two clicks at this point, and the lamp must now be dark.
            condition = condition && !lamp1.lampOn;

            Clids[2].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && lamp1.lampOn;
            // These two clicks happen in the same frame and are checked after one pause, so only
            // the combined state of all three switches counts. Clids[0] and Clids[1] each get
            // their third click here.
            Clids[0].GetComponentInChildren<Switch1>().click();
            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && lamp1.lampOn;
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
}
