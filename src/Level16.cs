/*
 * When GameManeger.half is set, Update gathers the "Klid1" switches and the lamps, clicks each
 * switch whose klidOnOrOff is true, and clears the flag. When canChekLevel is set, Update clears
 * that flag, resets condition to true and starts ienum. ienum first clicks all four switches 0.4
 * seconds apart. It then tests the switches one at a time: click one, wait 1.5 seconds, count the
 * lit lamps, then click it back. The outcome is written to GameManeger.win or GameManeger.loose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Checks a level with four switches and three lamps. All lamps must light with every switch
/// closed, and opening any one switch while the other three are closed must leave one or two lamps
/// lit.
/// </summary>
public class Level16 : MonoBehaviour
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
            if (Clids.Length == 4)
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
        if (Clids.Length == 4 && Lamps.Length == 3)
        {
            LampScript lamp1 = Lamps[0].GetComponentInChildren<LampScript>();
            // Counts the lit lamps for the current single-switch test. It is zeroed after each
            // test so that counts do not add up across tests.
            int lampCout = 0;
            // All three lamps must be dark before the first click.
            for (int i = 0; i < Lamps.Length; i++)
            {
                condition = condition && !Lamps[i].GetComponentInChildren<LampScript>().lampOn;
            }
            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(.4f);
            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(.4f);
            Clids[2].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(.4f);
            Clids[3].GetComponentInChildren<Switch1>().click();
            // The longer wait after the last click lets the lamps settle before all three must be
            // lit.
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < Lamps.Length; i++)
            {
                condition = condition && Lamps[i].GetComponentInChildren<LampScript>().lampOn;
            }
            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < Lamps.Length; i++)
            {
                if (Lamps[i].GetComponentInChildren<LampScript>().lampOn)
                {
                    lampCout++;
                }
            }

            // The allowed counts are 1 and 2. With three lamps, a count of 3 means the opened
            // switch changed nothing, and 0 means it cut off every lamp.
            if (lampCout != 2 && lampCout != 1)
            {
                condition = false;
            }
            lampCout = 0;

            // Clids[0] is clicked back before Clids[1] is tested, so each test has only one switch
            // open.
            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(.4f);

            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < Lamps.Length; i++)
            {
                if (Lamps[i].GetComponentInChildren<LampScript>().lampOn)
                {
                    lampCout++;
                }
            }

            if (lampCout != 2 && lampCout != 1)
            {
                condition = false;
            }
            lampCout = 0;


            // The same pattern for Clids[2]: Clids[1] is clicked back first, then Clids[2] is
            // clicked, and the count must again be 1 or 2.
            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(.4f);
            Clids[2].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);

            for (int i = 0; i < Lamps.Length; i++)
            {
                if (Lamps[i].GetComponentInChildren<LampScript>().lampOn)
                {
                    lampCout++;
                }
            }

            if (lampCout != 2 && lampCout != 1)
            {
                condition = false;
            }
            lampCout = 0;


            Clids[2].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(.4f);
            // Clids[2] was closed again by the click just before this one, so at this check only
            // the fourth switch is open.
            Clids[3].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);

            for (int i = 0; i < Lamps.Length; i++)
            {
                if (Lamps[i].GetComponentInChildren<LampScript>().lampOn)
                {
                    lampCout++;
                }
            }

            // This last count check does not reset lampCout, since nothing counts after it.
            if (lampCout != 2 && lampCout != 1)
            {
                condition = false;
            }

            
        }
        else
        {
            // Any switch or lamp count other than four and three fails without clicking.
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
