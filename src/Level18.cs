/*
 * Runs a timed self-test of a level with four "Klid1" switches and five lamps. On
 * GameManeger.half, Update collects the switches and lamps and clicks any switch whose klidOnOrOff
 * is true. It keeps the Switch1.fiz switch in clidF and sorts the rest: Move-parented switches
 * into clide21 and clide22, and the other into clide10. On canChekLevel, Update sets condition and
 * starts ienum. ienum clicks clidF, clide21, clide22 and clide10 in turn, requiring one more lit
 * lamp after each. It then clicks clidF again and requires no lamp to be lit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level18 : MonoBehaviour
{
    public GameObject[] Clids;
    public GameObject[] Lamps;
    GameObject clide21;
    GameObject clide22;
    GameObject clide10;
    GameObject clidF;

    bool condition;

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
                // Only the Move-parented slots use a counter; clide10 takes whichever non-Move
                // switch is seen last.
                int todestsgah2 = 0;
                for (int i = 0; i < Clids.Length; i++)
                {
                    if (Clids[i].GetComponentInChildren<Switch1>().klidOnOrOff)
                    {
                        Clids[i].GetComponentInChildren<Switch1>().click();
                    }
                    if (Clids[i].GetComponentInChildren<Switch1>().fiz)
                    {
                        clidF = Clids[i];
                    }
                    else
                    {
                        Transform KlidTransform = Clids[i].transform.parent;
                        if (KlidTransform.GetComponent<Move>())
                        {
                            if (todestsgah2 == 0)
                            {
                                clide21 = Clids[i];
                                todestsgah2++;
                            }
                            else
                            {
                                clide22 = Clids[i];
                            }
                        }
                        else
                        {
                            clide10 = Clids[i];
                        }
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
        // The test needs exactly four switches, five lamps and a stored fiz switch. clidF's bool
        // test is false for null or destroyed objects.
        if (Clids.Length == 4 && Lamps.Length == 5 && clidF)
        {
            // Reused for each step. It counts the lit lamps after a pause and is zeroed before the
            // next step, so each step is checked against an exact count.
            int count = 0;
            clidF.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < Lamps.Length; i++)
            {
                if(Lamps[i].GetComponentInChildren<LampScript>().lampOn)
                {
                    count++;
                }
            }
            // Worked sequence: 2 lamps lit after clidF, then 3, 4 and 5 as clide21, clide22 and
            // clide10 are clicked.
            if(count != 2)
            {
                condition = false;
            }
            count = 0;
            clide21.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < Lamps.Length; i++)
            {
                if (Lamps[i].GetComponentInChildren<LampScript>().lampOn)
                {
                    count++;
                }
            }
            if (count != 3)
            {
                condition = false;
            }
            count = 0;
            clide22.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < Lamps.Length; i++)
            {
                if (Lamps[i].GetComponentInChildren<LampScript>().lampOn)
                {
                    count++;
                }
            }
            if (count != 4)
            {
                condition = false;
            }
            count = 0;
            clide10.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < Lamps.Length; i++)
            {
                if (Lamps[i].GetComponentInChildren<LampScript>().lampOn)
                {
                    count++;
                }
            }
            if (count != 5)
            {
                condition = false;
            }
            count = 0;
            // A second click on clidF while every other switch is still clicked. After a 2 second
            // wait every lamp must be dark, a count of exactly 0.
            clidF.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(2f);
            for (int i = 0; i < Lamps.Length; i++)
            {
                if (Lamps[i].GetComponentInChildren<LampScript>().lampOn)
                {
                    count++;
                }
            }
            if (count != 0)
            {
                condition = false;
            }
            count = 0;
        }
        else
        {
            condition = false;
        }
        // condition is only ever set to false during the run, so it stays true only if every count
        // matched.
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
