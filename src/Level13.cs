/*
 * Runs a timed self-test of a level with two lamps and four switches, and reports the result
 * through static flags on GameManeger. Update does two jobs. Each is gated by a flag that it
 * clears, so the job runs once each time the flag is raised. When half is set, Update gathers the
 * "Klid1" and "Lamp" objects, clicks any switch whose klidOnOrOff is true and sorts the four
 * switches into named slots. When canChekLevel is set, it starts ienum. ienum clicks the slotted
 * switches in a fixed order and checks the lamps after each pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level13 : MonoBehaviour
{
    public GameObject[] Clids;
    public GameObject[] Lamps;
    GameObject clide21;
    GameObject clide22;
    GameObject clide10;
    GameObject clide11;
    /// <summary>
    /// Set to true in Update and only ANDed afterwards, so one failed lamp check keeps it false
    /// until the next run.
    /// </summary>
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
                // These counters only tell the first match from the second. The first switch whose
                // parent has a Move component goes to clide21 and any later one to clide22. The
                // first switch without Move goes to clide10 and later ones to clide11.
                int todestsgah2 = 0, todestsgah10 = 0;
                for (int i = 0; i < Clids.Length; i++)
                {
                    if (Clids[i].GetComponentInChildren<Switch1>().klidOnOrOff)
                    {
                        Clids[i].GetComponentInChildren<Switch1>().click();
                    }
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
                        if (todestsgah10 == 0)
                        {
                            todestsgah10++;
                            clide10 = Clids[i];
                        }
                        else
                        {
                            clide11 = Clids[i];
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
        // The counts are checked again here because the slots are filled only when Update saw
        // exactly four switches.
        if (Clids.Length == 4 && Lamps.Length == 2)
        {
            LampScript lamp1 = Lamps[0].GetComponentInChildren<LampScript>();
            LampScript lamp2 = Lamps[1].GetComponentInChildren<LampScript>();
            for (int i = 0; i < Lamps.Length; i++)
            {
                condition = condition && !Lamps[i].GetComponentInChildren<LampScript>().lampOn;
            }
            clide21.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1f);
            condition = condition && !lamp1.lampOn && !lamp2.lampOn;
            clide22.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1f);
            condition = condition && !lamp1.lampOn && !lamp2.lampOn;
            clide10.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1f);
            // Passes when exactly one of the two lamps is lit, for example lamp1 on and lamp2 off.
            // Both lamps on or both off fails.
            condition = condition && ((!lamp1.lampOn && lamp2.lampOn) || (lamp1.lampOn && !lamp2.lampOn));
            clide11.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1f);
            condition = condition && lamp1.lampOn && lamp2.lampOn;
            clide21.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1f);
            condition = condition && ((!lamp1.lampOn && lamp2.lampOn) || (lamp1.lampOn && !lamp2.lampOn));
            clide22.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1f);
            condition = condition && !lamp1.lampOn && !lamp2.lampOn;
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
