/*
 * Runs a timed check for a two-switch level. When GameManeger.canChekLevel is raised, it clicks
 * the "Klid1" switches in a fixed order and sets GameManeger.win only if the "Lamp" reads off,
 * off, on, then off; otherwise it sets GameManeger.loose. When GameManeger.half is raised and
 * exactly two switches exist, it first turns off any switch that is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level9 : MonoBehaviour {

    public GameObject[] Clids;
    bool condition;


    
    // Update is called once per frame
    void Update () {

        if (GameManeger.half) {
            GameManeger.half = false;

            Clids = GameObject.FindGameObjectsWithTag("Klid1");

            if (Clids.Length == 2)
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
    /// <summary>
    /// The lamp is read before any click and 1.5 s after each click. Starting from both switches
    /// off, the lamp must be lit only while both are on: (off,off) off, (on,off) off, (on,on) on,
    /// (off,on) off.
    /// </summary>
    IEnumerator ienum()
    {
        yield return new WaitForSeconds(1f);
        if (Clids.Length == 2 && GameObject.FindGameObjectWithTag("Lamp"))
        {
            LampScript lamp = GameObject.FindGameObjectWithTag("Lamp").GetComponentInChildren<LampScript>();

            condition = condition && !lamp.lampOn;

            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);

            condition = condition && !lamp.lampOn;

            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);

            condition = condition && lamp.lampOn;

            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);

            condition = condition && !lamp.lampOn;

            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            // With fewer or more than two switches, or no lamp, the check fails outright.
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
