/*
 * Verifies a circuit of three KlidTabdil switches and two lamps by first finding which switch
 * flips both lamps and then testing the others. ienum, started from Update on each canChekLevel
 * signal, clicks klidTabdils[0] and, if needed, klidTabdils[1], comparing lamp states before and
 * after each click to choose the index flage. It then clicks that switch and requires both lamps
 * to change. It next clicks the two following switches in circular order and requires each to
 * change exactly one lamp. A failed test clears codition, which decides between GameManeger.win
 * and GameManeger.loose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level25 : MonoBehaviour
{
    public GameObject[] Lamps;
    bool codition;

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
        // The counts protect indices 0 to 2 of klidTabdils and 0 to 1 of Lamps.
        if (klidTabdils.Length == 3 && this.Lamps.Length == 2)
        {
            bool t1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            bool t2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;

            klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
            yield return new WaitForSeconds(1.5f);
            // flage is 0 if klidTabdils[0] flipped both lamps and 1 if klidTabdils[1] did;
            // otherwise it is 2, chosen without testing klidTabdils[2].
            int flage = 0;
            if (this.Lamps[0].GetComponentInChildren<LampScript>().lampOn != t1 && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn != t2)
                flage = 0;
            else
            {
                // A new baseline is taken, since the click on klidTabdils[0] may have changed one
                // lamp.
                bool t11 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
                bool t22 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
                klidTabdils[1].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                if (this.Lamps[0].GetComponentInChildren<LampScript>().lampOn != t11 && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn != t22)
                    flage = 1;
                else
                {
                    flage = 2;
                }
            }

            //navaz
            bool tw1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            bool tw2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
            // The chosen switch is clicked again; for flage 0 this is its second click, and both
            // lamps must change once more.
            klidTabdils[flage].GetComponentInChildren<SwitchTabdil>().click();
            yield return new WaitForSeconds(1.5f);
            // Fails if either lamp kept its state, so this click must flip both.
            if ((this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == tw1) || (this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == tw2))
                this.codition = false;

            //tst navaz 
            int i = flage+1;
            tw1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            tw2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
            // Wraps past the last switch, which with three switches only happens when flage is 2.
            // Example: flage 2 gives i = 3, wrapped to 0, and then 1 for the last test; flage 1
            // gives 2 and then 0.
            if (i == klidTabdils.Length)
                i = 0;
            klidTabdils[i].GetComponentInChildren<SwitchTabdil>().click();
            yield return new WaitForSeconds(1.5f);
            // This switch and the next must each change exactly one of the two lamps.
            this.codition = this.codition && ((this.Lamps[0].GetComponentInChildren<LampScript>().lampOn != tw1) && (this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == tw2) || (this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == tw1 && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn != tw2));

            //tst sakt 
            tw1 = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            tw2 = this.Lamps[1].GetComponentInChildren<LampScript>().lampOn;
            i++;
            // Second step of the circular walk, so by the end every switch has been clicked at
            // least once.
            if (i >= klidTabdils.Length)
                i = 0;
            klidTabdils[i].GetComponentInChildren<SwitchTabdil>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && ((this.Lamps[0].GetComponentInChildren<LampScript>().lampOn != tw1) && (this.Lamps[1].GetComponentInChildren<LampScript>().lampOn == tw2) || (this.Lamps[0].GetComponentInChildren<LampScript>().lampOn == tw1 && this.Lamps[1].GetComponentInChildren<LampScript>().lampOn != tw2));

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
