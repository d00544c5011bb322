/*
 * Follows the same test pattern as the three-switch level, but with four "Klid1" switches and one
 * lamp. Update clicks any switch whose klidOnOrOff is true when GameManeger.half is raised, and
 * starts ienum when canChekLevel is raised, clearing each flag. ienum requires the lamp to be off
 * at first and lit after each of Clids[0], Clids[1] and Clids[2] is clicked once. It must be dark
 * after Clids[1] and Clids[2] are clicked back, and lit for Clids[3].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level15 : MonoBehaviour
{
    public GameObject[] Clids;
    public GameObject[] Lamps;
    /// <summary>
    /// Set to true by Update just before ienum starts; every check only ANDs into it.
    /// </summary>
    bool condition = false;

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
                for (int i = 0; i < Clids.Length; i++)
                {
                    if (Clids[i].GetComponentInChildren<Switch1>().klidOnOrOff)
                    {
                        Clids[i].GetComponentInChildren<Switch1>().click();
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
        // Indexes 0 to 3 are used directly below, so this count check guards those array accesses.
        if (Clids.Length == 4 && Lamps.Length == 1)
        {
            LampScript lamp1 = Lamps[0].GetComponentInChildren<LampScript>();
            for (int i = 0; i < Lamps.Length; i++)
            {
                condition = condition && !Lamps[i].GetComponentInChildren<LampScript>().lampOn;
            }
            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && lamp1.lampOn;
            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);

            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && lamp1.lampOn;
            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && !lamp1.lampOn;

            Clids[2].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && lamp1.lampOn;
            Clids[2].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && !lamp1.lampOn;

            Clids[3].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && lamp1.lampOn;

            // Clids[3] stays in its clicked state while the first three switches get one more
            // click each in the same frame. The final check therefore covers all four switches at
            // once.
            Clids[0].GetComponentInChildren<Switch1>().click();
            Clids[1].GetComponentInChildren<Switch1>().click();
            Clids[2].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && lamp1.lampOn;

        }
        else
        {
            condition = false;
        }
        if (condition)
        {
            // The result goes out as one of two static flags, win or loose, and this code clears
            // neither.
            GameManeger.win = true;
        }
        else
        {
            GameManeger.loose = true;
        }
    }
}
