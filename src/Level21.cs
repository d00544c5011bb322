/*
 * Checks a level with one "KlidTabdil" switch and two lamps. When Update sees
 * GameManeger.canChekLevel, it clears the flag and starts ienum. ienum requires exactly one lamp
 * to be lit, and each of two clicks to swap which lamp is lit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level21 : MonoBehaviour
{

    public GameObject[] Lamps;
    bool condition = false;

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
        Lamps = GameObject.FindGameObjectsWithTag("Lamp");
        GameObject[] klids = GameObject.FindGameObjectsWithTag("KlidTabdil");
        // Needs exactly one switch and two lamps; otherwise the check fails without clicking.
        if (klids.Length == 1 && Lamps.Length == 2)
        {
            // Lamps[0]'s starting state picks the branch, and the other lamp must be in the
            // opposite state. For example, with Lamps[0] lit and Lamps[1] dark, one click must
            // leave Lamps[0] dark and Lamps[1] lit. The second click must return both to their
            // starting states.
            if (Lamps[0].GetComponentInChildren<LampScript>().lampOn)
            {
                condition = condition && !(Lamps[1].GetComponentInChildren<LampScript>().lampOn);
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (!Lamps[0].GetComponentInChildren<LampScript>().lampOn);
                condition = condition && (Lamps[1].GetComponentInChildren<LampScript>().lampOn);
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && !(Lamps[1].GetComponentInChildren<LampScript>().lampOn);
                condition = condition && (Lamps[0].GetComponentInChildren<LampScript>().lampOn);
            }
            else
            {
                // Lamps[0] is dark in this branch, so Lamps[1] must be lit before the click.
                condition = condition && (Lamps[1].GetComponentInChildren<LampScript>().lampOn);
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (Lamps[0].GetComponentInChildren<LampScript>().lampOn);
                condition = condition && !(Lamps[1].GetComponentInChildren<LampScript>().lampOn);
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (Lamps[1].GetComponentInChildren<LampScript>().lampOn);
                condition = condition && !(Lamps[0].GetComponentInChildren<LampScript>().lampOn);
            }

            // One more second passes before the result flag is set.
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
}
