/*
 * Runs a timed self-test of a level with five "Klid1" switches and two lamps, one switch being
 * marked by its Switch1.fiz flag. On GameManeger.half, Update collects the switches and lamps and
 * clicks any switch whose klidOnOrOff is true. It stores the fiz switch in clidF and sorts the
 * other four by whether their parent has a Move component. On canChekLevel, Update resets
 * condition and starts ienum. ienum clicks the stored switches in a fixed order, checks both lamps
 * after each pause, and then sets GameManeger.win or GameManeger.loose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level17 : MonoBehaviour
{
    public GameObject[] Clids;
    public GameObject[] Lamps;
    GameObject clide21;
    GameObject clide22;
    GameObject clide10;
    GameObject clide11;
    /// <summary>
    /// Holds the switch whose fiz flag is set; if several are set, the last one found is kept.
    /// </summary>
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
            if (Clids.Length == 5)
            {
                // Uses the same slotting as the four-switch level. The first Move-parented switch
                // goes to clide21 and later ones to clide22. The first switch without Move goes to
                // clide10 and later ones to clide11.
                int todestsgah2 = 0, todestsgah10 = 0;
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
        // clidF is tested through UnityEngine.Object's bool conversion, which is false for null or
        // destroyed objects. If no fiz switch was ever stored, the test fails here.
        if (Clids.Length == 5 && Lamps.Length == 2 && clidF)
        {
            LampScript lamp1 = Lamps[0].GetComponentInChildren<LampScript>();
            LampScript lamp2 = Lamps[1].GetComponentInChildren<LampScript>();
            for (int i = 0; i < Lamps.Length; i++)
            {
                condition = condition && !Lamps[i].GetComponentInChildren<LampScript>().lampOn;
            }
            // Clicking clidF alone must leave both lamps dark; only a 0.6 second pause is used
            // here.
            clidF.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(.6f);
            for (int i = 0; i < Lamps.Length; i++)
            {
                condition = condition && !Lamps[i].GetComponentInChildren<LampScript>().lampOn;
            }
            clide21.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && !lamp1.lampOn && !lamp2.lampOn;
            clide22.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && !lamp1.lampOn && !lamp2.lampOn;
            clide10.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            // Exactly one lamp must be lit, for example lamp1 off and lamp2 on. Both lit or both
            // dark fails.
            condition = condition && ((!lamp1.lampOn && lamp2.lampOn) || (lamp1.lampOn && !lamp2.lampOn));
            clide11.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && lamp1.lampOn && lamp2.lampOn;
            // clide10 and clide11 have already been clicked and both lamps are lit, so this second
            // click on clidF must darken both lamps.
            clidF.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && !lamp1.lampOn && !lamp2.lampOn;
            // This is clidF's third click and has no lamp check after it. The two checks that
            // follow run with clidF at an odd click count, as after its first click.
            clidF.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(.6f);
            clide21.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && ((!lamp1.lampOn && lamp2.lampOn) || (lamp1.lampOn && !lamp2.lampOn));
            clide22.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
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
