/*
 * Decides the level from a LampMahtabi lamp. On each canChekLevel signal Update starts ienum. The
 * coroutine waits, requires objects tagged Mahtabi, MeghBa and StartMah to exist, and then
 * requires the Mahtabi lamp's lampOn to be true. The result sets GameManeger.win or
 * GameManeger.loose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level30 : MonoBehaviour
{
    public GameObject[] Lamps;
    public GameObject[] klids;
    bool codition;

    private void Update()
    {
        klids = GameObject.FindGameObjectsWithTag("Klid1");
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
        // If any of the three tags has no object, FindGameObjectWithTag gives null and the level
        // fails.
        if (GameObject.FindGameObjectWithTag("Mahtabi")!=null && GameObject.FindGameObjectWithTag("MeghBa") != null && GameObject.FindGameObjectWithTag("StartMah") != null)
        {
            yield return new WaitForSeconds(0.5f);
            // The Mahtabi object is looked up again after the extra half second, so its lamp is
            // read at that moment.
            if (GameObject.FindGameObjectWithTag("Mahtabi").GetComponentInChildren<LampMahtabi>().lampOn == false)
            {
                this.codition = false;
            }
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
