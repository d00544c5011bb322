/*
 * Wins the level when exactly four lamps exist and all are lit. On each canChekLevel signal Update
 * starts ienum, which waits a second, combines the lampOn of every Lamp-tagged object and sets
 * GameManeger.win or GameManeger.loose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level3 : MonoBehaviour
{
    private void Update()
    {
        if (GameManeger.canChekLevel)
        {
            GameManeger.canChekLevel = false;
            this.StartCoroutine(this.ienum());
        }
    }

    IEnumerator ienum()
    {
        yield return new WaitForSeconds(1);
        GameObject[] s = GameObject.FindGameObjectsWithTag("Lamp");
        bool temp = true;
        for (int i = 0; i < s.Length; i++)
        {
            // temp starts true and is ANDed with each lamp, so one unlit lamp makes it false.
            temp = s[i].GetComponentInChildren<LampScript>().lampOn && temp;
        }
        // An empty lamp list leaves temp true, so the count of four is what rejects it.
        if (s.Length == 4 && temp)
        {
            GameManeger.win = true;
        }
        else
        {
            GameManeger.loose = true;
        }
    }
}
