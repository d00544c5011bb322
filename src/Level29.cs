/*
 * Verifies a two-lamp circuit with one Klid1 switch, one KlidSalibi switch and two KlidTabdil
 * switches. Update re-reads the Klid1 objects every frame, clicks the first one when a half signal
 * arrives and it reports on, and starts ienum when canChekLevel is set. The coroutine first clicks
 * the Klid1 switch. It then requires each KlidSalibi and KlidTabdil click to flip both lamps, and
 * each of two later Klid1 clicks to flip exactly one. codition then chooses between
 * GameManeger.win and GameManeger.loose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level29 : MonoBehaviour
{
    public GameObject[] Lamps;
    /// <summary>
    /// Replaced on every Update, so the coroutine's count check and clicks see the Klid1 objects
    /// from the most recent frame.
    /// </summary>
    public GameObject[] klids;
    bool codition;

    private void Update()
    {
        // This per-frame search keeps klids current while the coroutine waits.
        klids = GameObject.FindGameObjectsWithTag("Klid1");


        if (GameManeger.half)
        {
            // Cleared at once so the reset runs once per signal.
            GameManeger.half = false;
            this.klids = GameObject.FindGameObjectsWithTag("Klid1");
            // The reset touches only the first Klid1 switch, if there is one.
            if (this.klids.Length > 0 && this.klids[0].GetComponentInChildren<Switch1>().klidOnOrOff == true)
            {
                this.klids[0].GetComponentInChildren<Switch1>().click();
            }
        }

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
        // klids.Length must be 1; with no Klid1 or with several, the level is lost without
        // clicking.
        if (klidSalibis.Length == 1 && this.Lamps.Length == 2 && klidTabdils.Length == 2 && this.klids.Length == 1)
        {
            // The Klid1 switch is clicked before any reading, and the baselines r1 and r2 are
            // taken only after its half-second wait.
            this.klids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(0.5f);
            bool r1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            bool r2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
            klidSalibis[0].GetComponentInChildren<Salibi>().click();
            yield return new WaitForSeconds(1.5f);
            // Both lamps must change on every KlidSalibi and KlidTabdil click: from (on, off) the
            // next state must be (off, on).
            this.codition = this.codition && r1 != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn && r2 != this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;

            r1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            r2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
            klidSalibis[0].GetComponentInChildren<Salibi>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && r1 != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn && r2 != this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;

            r1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            r2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
            // The KlidTabdil clicks go 0, 1, 0 with the same both-lamps test.
            klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && r1 != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn && r2 != this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;

            r1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            r2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
            klidTabdils[1].GetComponentInChildren<SwitchTabdil>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && r1 != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn && r2 != this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;

            r1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            r2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
            klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && r1 != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn && r2 != this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;

            r1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            r2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
            this.klids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            // Each Klid1 click must change exactly one lamp.
            this.codition = this.codition && (r1 == this.Lamps[0].GetComponentInChildren<LampScript>().lampOn && r2 != this.Lamps[1].GetComponentInChildren<LampScript>().lampOn
                || r1 != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn && r2 == this.Lamps[1].GetComponentInChildren<LampScript>().lampOn);

            // New baseline. For example, from (on, off) the states (on, on) and (off, off) pass
            // the next test, but (off, on) fails.
            r1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            r2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
            this.klids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && (r1 == this.Lamps[0].GetComponentInChildren<LampScript>().lampOn && r2 != this.Lamps[1].GetComponentInChildren<LampScript>().lampOn
                || r1 != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn && r2 == this.Lamps[1].GetComponentInChildren<LampScript>().lampOn);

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
}
