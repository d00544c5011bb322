/*
 * Verifies a two-lamp circuit by operating its switches itself and reading the lamps. Update
 * watches two static flags on GameManeger. A half signal is consumed by caching the Klid1 and Lamp
 * objects and clicking any Klid1 switch that reports on. A canChekLevel signal is consumed by
 * resetting codition to true and starting the ienum coroutine, which clicks switches in a fixed
 * script, pauses after each click and folds the lamp pattern it then sees into codition. The
 * coroutine ends by setting GameManeger.win if codition held throughout, otherwise
 * GameManeger.loose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level23 : MonoBehaviour
{
    /// <summary>
    /// Refilled by tag both on the half signal and at the start of each check, so any inspector
    /// value is replaced before it is read.
    /// </summary>
    public GameObject[] Lamps;
    /// <summary>
    /// Refreshed only on the half signal; the check reads whatever array the last half signal left,
    /// or the inspector value if none has arrived.
    /// </summary>
    public GameObject[] Clids;
    /// <summary>
    /// Running verdict of a check: set true when a check starts, then only narrowed with
    /// &amp;&amp;, or forced false when the object counts do not match.
    /// </summary>
    bool codition;

    private void Update()
    {
        if (GameManeger.half)
        {
            // Clearing the flag first makes the reset below run once per signal rather than every
            // frame.
            GameManeger.half = false;
            this.Clids = GameObject.FindGameObjectsWithTag("Klid1");
            this.Lamps = GameObject.FindGameObjectsWithTag("Lamp");

            // The reset only happens when exactly two Klid1 objects exist; with any other count
            // the switches keep their state.
            if (this.Clids.Length == 2)
            {
                for (int i = 0; i < this.Clids.Length; i++)
                {
                    // Only switches reporting klidOnOrOff true get a click; those already
                    // reporting false are left untouched.
                    if (this.Clids[i].GetComponentInChildren<Switch1>().klidOnOrOff == true)
                    {
                        this.Clids[i].GetComponentInChildren<Switch1>().click();
                    }
                }
            }
        }

        if (GameManeger.canChekLevel)
        {
            this.codition = true;
            // Consumed here so one signal starts one coroutine; codition is reset just above so an
            // earlier check's result cannot carry over.
            GameManeger.canChekLevel = false;
            this.StartCoroutine(this.ienum());
        }
    }

    IEnumerator ienum()
    {
        yield return new WaitForSeconds(1);
        this.Lamps = GameObject.FindGameObjectsWithTag("Lamp");
        GameObject[] klidTabdils = GameObject.FindGameObjectsWithTag("KlidTabdil");
        // The counts protect the fixed [0] and [1] indices used below, and any other count fails
        // the level without clicking. Clids is not searched again here.
        if (klidTabdils.Length == 2 && this.Lamps.Length == 2 && this.Clids.Length == 2)
        {
            // Both Klid1 switches are clicked half a second apart, then the lamps get 1.5 s before
            // being read.
            this.Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(0.5f);
            this.Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            // Both lamps lit takes this script, and any other pattern takes the else branch. The
            // two scripts expect opposite results from the first KlidTabdil click: both lamps off
            // here, both lit there.
            if (this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == true)
            {
                klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                // Once a step fails, codition stays false, yet the script still runs all its
                // clicks before the verdict.
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == false;

                klidTabdils[1].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == true;

                this.Clids[0].GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                // Accepts exactly one lit lamp, whichever it is: (on, off) and (off, on) pass,
                // while (on, on) and (off, off) fail.
                this.codition = this.codition && (this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == false || this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == true);

                this.Clids[1].GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == false;

                this.Clids[0].GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && (this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == false || this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == true);

                klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == false;
            }
            else
            {
                //ضد اون باشه
                klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
                
                yield return new WaitForSeconds(1.5f);
                // Here klidTabdils[0] must light both lamps, then klidTabdils[1] must turn both
                // off and klidTabdils[0] must light them again.
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == true;

                klidTabdils[1].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == false;

                klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == true;

                this.Clids[0].GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                // The Klid1 steps then expect one lamp lit, none lit, then one lit, as in the
                // first branch.
                this.codition = this.codition && (this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == false || this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == true);

                this.Clids[1].GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == false;

                this.Clids[0].GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && (this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == false || this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == true);
            }
            

            // One more second passes before the outcome flag is set.
            yield return new WaitForSeconds(1);
        }
        else
        {
            // Wrong counts go straight to the loss flag.
            this.codition = false;
        }

        // Each check sets one of the two outcome flags.
        if (this.codition)
            GameManeger.win = true;
        else
            GameManeger.loose = true;
    }
}
