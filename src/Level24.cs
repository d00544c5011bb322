/*
 * Verifies a one-lamp circuit driven by two Klid1 switches and two KlidTabdil switches. On the
 * half signal Update clicks any Klid1 switch that reports on and sorts the pair by their Switch1
 * fiz value into clidF and clid1. On the canChekLevel signal it resets codition and starts ienum.
 * The coroutine clicks clidF and then clid1, branches on whether the lamp is lit, runs a fixed
 * click script checking the lamp after each click, and sets GameManeger.win or GameManeger.loose
 * from codition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level24 : MonoBehaviour
{
    public GameObject[] Lamps;
    public GameObject[] Clids;
    /// <summary>
    /// Holds the Klid1 whose Switch1 has fiz set, while clid1 holds the other one. Both are
    /// assigned only during a half signal with exactly two Klid1 objects. If both switches share
    /// the same fiz value, one field keeps its earlier value, possibly null.
    /// </summary>
    private GameObject clidF;
    private GameObject clid1;
    bool codition;

    private void Update()
    {
        if (GameManeger.half)
        {
            GameManeger.half = false;
            this.Clids = GameObject.FindGameObjectsWithTag("Klid1");
            this.Lamps = GameObject.FindGameObjectsWithTag("Lamp");

            // The reset and the fiz sort both sit inside this count guard, so with any other count
            // clidF and clid1 are not updated.
            if (this.Clids.Length == 2)
            {
                for (int i = 0; i < this.Clids.Length; i++)
                {
                    if (this.Clids[i].GetComponentInChildren<Switch1>().klidOnOrOff == true)
                    {
                        this.Clids[i].GetComponentInChildren<Switch1>().click();
                    }

                    // fiz is read after the possible reset click above.
                    if(this.Clids[i].GetComponentInChildren<Switch1>().fiz)
                    {
                        this.clidF = this.Clids[i];
                    }
                    else
                    {
                        this.clid1 = this.Clids[i];
                    }
                }
            }
        }

        if (GameManeger.canChekLevel)
        {
            this.codition = true;
            GameManeger.canChekLevel = false;
            // The coroutine starts once per signal because canChekLevel is cleared just before.
            this.StartCoroutine(this.ienum());
        }
    }

    IEnumerator ienum()
    {
        yield return new WaitForSeconds(1);
        this.Lamps = GameObject.FindGameObjectsWithTag("Lamp");
        GameObject[] klidTabdils = GameObject.FindGameObjectsWithTag("KlidTabdil");
        // Exactly one lamp is required here. Clids holds the count from the last half signal, not
        // a fresh search. Without one fiz and one plain switch the level is lost.
        if (klidTabdils.Length == 2 && this.Lamps.Length == 1 && this.Clids.Length == 2 && this.clidF && this.clid1)
        {
            // The fiz switch is clicked first, and the other one follows half a second later.
            this.clidF.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(0.5f);
            this.clid1.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            // A lit lamp after both clicks takes this script. An unlit lamp takes the else branch,
            // which expects the opposite result from the first KlidTabdil click.
            if (this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true)
            {
                klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false;

                klidTabdils[1].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true;

                this.clidF.GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                // The lamp must stay off through the clidF, clid1 and clidF clicks, and only the
                // clid1 click after them must light it.
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false;

                this.clid1.GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false;

                this.clidF.GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false;

                this.clid1.GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true;

                klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false;
            }
            else
            {
                //ضد اون باشه
                klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();

                yield return new WaitForSeconds(1.5f);
                // Here the first KlidTabdil click must light the lamp, the second must turn it off
                // and klidTabdils[0] clicked again must relight it.
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true;

                klidTabdils[1].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false;
                
                klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true;

                // Expects the same Klid1 pattern as the first branch: off, off, off, then lit. No
                // KlidTabdil click follows it in this branch.
                this.clidF.GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false;

                this.clid1.GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false;

                this.clidF.GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == false;

                this.clid1.GetComponentInChildren<Switch1>().click();
                yield return new WaitForSeconds(1.5f);
                this.codition = this.codition && this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == true;
            }


            yield return new WaitForSeconds(1);
        }
        else
        {
            // Wrong counts, or a missing clidF or clid1, go straight to the loss flag.
            this.codition = false;
        }

        if (this.codition)
            GameManeger.win = true;
        else
            GameManeger.loose = true;
    }
}
