/*
 * Checks a level with two "KlidTabdil" switches and one lamp. The check starts when Update sees
 * GameManeger.canChekLevel, clears it and starts ienum. ienum clicks klids[0], klids[1], then
 * klids[0] again, and requires the lamp to change state after every click. It ends by setting
 * GameManeger.win or GameManeger.loose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level20 : MonoBehaviour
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
        // Both arrays are fetched after the 1 second wait, so the test uses whatever tagged
        // objects exist when it runs.
        GameObject[] klids = GameObject.FindGameObjectsWithTag("KlidTabdil");
        if (klids.Length == 2 && Lamps.Length == 1)
        {
            // The lamp's starting state picks the branch, and both branches expect the same
            // alternation. For example, a lamp that is dark at first must be lit, dark, then lit
            // after the three clicks.
            if (Lamps[0].GetComponentInChildren<LampScript>().lampOn)
            {
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (!Lamps[0].GetComponentInChildren<LampScript>().lampOn);
                klids[1].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (Lamps[0].GetComponentInChildren<LampScript>().lampOn);
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (!Lamps[0].GetComponentInChildren<LampScript>().lampOn);
            }
            else
            {
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (Lamps[0].GetComponentInChildren<LampScript>().lampOn);
                klids[1].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (!Lamps[0].GetComponentInChildren<LampScript>().lampOn);
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                condition = condition && (Lamps[0].GetComponentInChildren<LampScript>().lampOn);
            }

            // An extra second passes before the result flag is set; the checks are already done.
            yield return new WaitForSeconds(1f);
        }
        else
        {
            // Any other count of switches or lamps fails without clicking.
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
