/*
 * Tests a two-switch, two-lamp circuit. When GameManeger.half is raised, Update collects the Klid1
 * and Lamp objects and clicks off any switch that is on, so the test starts from all-off. When
 * canChekLevel is raised, the coroutine clicks switches 0, 1, 0 and waits 1.5 s after each. It
 * requires both lamps off, then exactly one on, then both on, then exactly one on. A mismatch or
 * wrong object count sets loose; otherwise win.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Level10 : MonoBehaviour
{

    public GameObject[] Clids;
    public GameObject[] Lamps;
    bool condition;

    void Update()
    {

        if (GameManeger.half)
        {
            GameManeger.half = false;

            Clids = GameObject.FindGameObjectsWithTag("Klid1");
            Lamps = GameObject.FindGameObjectsWithTag("Lamp");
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


    IEnumerator ienum()
    {

        yield return new WaitForSeconds(1);
        // Relies on the arrays gathered in the half step, so that step must run before the check
        // is requested.
        if (Clids.Length == 2 && Lamps.Length == 2)
        {
            var lamp1 = Lamps[0].GetComponentInChildren<LampScript>();
            var lamp2 = Lamps[1].GetComponentInChildren<LampScript>();
            // Expected start: both lamps off, since the half step turned every switch off.
            condition = condition && (lamp1.lampOn == false && lamp2.lampOn == false);

       
            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            // condition is chained with &&, so one failed step keeps it false for every later
            // check.
            condition = condition && ((lamp1.lampOn == false && lamp2.lampOn == true) || (lamp1.lampOn == true && lamp2.lampOn == false));
     

            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && (lamp1.lampOn == true && lamp2.lampOn == true);
          

            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && ((lamp1.lampOn == false && lamp2.lampOn == true) || (lamp1.lampOn == true && lamp2.lampOn == false));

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
