/*
 * Checks a level with two "KlidTabdil" switches and four lamps. When Update sees
 * GameManeger.canChekLevel, it clears the flag, resets condition and starts ienum. ienum requires
 * all four lamps to share one state and to change together after each click on klids[0], klids[1]
 * and klids[0] again. It then sets GameManeger.win or GameManeger.loose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level22 : MonoBehaviour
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
        // Any other count of switches or lamps fails without clicking.
        if (klids.Length == 2 && Lamps.Length == 4)
        {
            // Lamps[0] picks the branch, and the loop that follows checks every lamp against that
            // state, Lamps[0] included. Lamps that start in mixed states therefore fail.
            if (Lamps[0].GetComponentInChildren<LampScript>().lampOn)
            {
                for (int i = 0; i < Lamps.Length; i++)
                {
                    condition = condition && Lamps[i].GetComponentInChildren<LampScript>().lampOn;
                }
                // Each click must flip all four lamps. For example, all lit at first, then all
                // dark after klids[0], all lit after klids[1], and all dark after klids[0] again.
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                for (int i = 0; i < Lamps.Length; i++)
                {
                    condition = condition && (!Lamps[i].GetComponentInChildren<LampScript>().lampOn);
                }
                klids[1].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                for (int i = 0; i < Lamps.Length; i++)
                {
                    condition = condition && Lamps[i].GetComponentInChildren<LampScript>().lampOn;
                }
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                for (int i = 0; i < Lamps.Length; i++)
                {
                    condition = condition && (!Lamps[i].GetComponentInChildren<LampScript>().lampOn);
                }

            }
            else
            {
                // Mirrors the other branch: all dark at first, then all lit, all dark and all lit
                // after the same three clicks.
                for (int i = 0; i < Lamps.Length; i++)
                {
                    condition = condition && (!Lamps[i].GetComponentInChildren<LampScript>().lampOn);
                }
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                for (int i = 0; i < Lamps.Length; i++)
                {
                    condition = condition && Lamps[i].GetComponentInChildren<LampScript>().lampOn;
                }
                klids[1].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                for (int i = 0; i < Lamps.Length; i++)
                {
                    condition = condition && (!Lamps[i].GetComponentInChildren<LampScript>().lampOn);
                }
                klids[0].GetComponentInChildren<SwitchTabdil>().click();
                yield return new WaitForSeconds(1.5f);
                for (int i = 0; i < Lamps.Length; i++)
                {
                    condition = condition && Lamps[i].GetComponentInChildren<LampScript>().lampOn;
                }
            }

            // A final one second pause before the result flag is set.
            yield return new WaitForSeconds(1f);
        }
        else
        {
            condition = false;
        }

        // condition only changes by ANDing, so any single failed lamp check makes it false.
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
