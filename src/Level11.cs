/*
 * Tests a three-switch, two-lamp circuit. The half step turns every switch off and sorts them:
 * switches whose parent has a Move component become clide21 and clide22, and the other becomes
 * clide10. The coroutine then clicks clide21, clide22, clide10, clide21 and clide22, waiting 1.5 s
 * after each. It requires both lamps off, off, off, then both on, then exactly one on, then both
 * off. Any mismatch or wrong count sets loose; otherwise win.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Level11 : MonoBehaviour
{
  
    public GameObject[] Clids ;
    public GameObject[] Lamps;
    GameObject clide21;
    GameObject clide22;
    GameObject clide10;
    bool condition;
  
    void Update()
    {
        
        if (GameManeger.half)
        {
            GameManeger.half = false;

            Clids = GameObject.FindGameObjectsWithTag("Klid1");
            Lamps = GameObject.FindGameObjectsWithTag("Lamp");
            if (Clids.Length == 3)
            {
                // Tells the first movable switch from the second: count stays 0 until clide21 is
                // taken.
                int count = 0;
                for (int i = 0; i < Clids.Length; i++)
                {
                    if (Clids[i].GetComponentInChildren<Switch1>().klidOnOrOff)
                    {
                        Clids[i].GetComponentInChildren<Switch1>().click();
                    }
                    // Assumes two movable switches and one fixed one; a third movable switch would
                    // replace clide22.
                    if (Clids[i].transform.parent.GetComponent<Move>()) 
                    {
                        if (count == 0)
                        {
                            clide21 = Clids[i];
                            count++;
                        }
                        else
                            clide22 = Clids[i];
                    }
                    else
                        clide10 = Clids[i];
                    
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
        if (Clids.Length == 3 && Lamps.Length == 2)
        {
            var lamp1 = Lamps[0].GetComponentInChildren<LampScript>();
            var lamp2 = Lamps[1].GetComponentInChildren<LampScript>();
            // Both lamps must start off; this loop reads the same two lamps as lamp1 and lamp2.
            for (int i = 0; i < Lamps.Length; i++)
            {
                condition = condition && (Lamps[i].GetComponentInChildren<LampScript>().lampOn == false);
            }

            clide21.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            // With only one movable switch on, neither lamp may light.
            condition=condition && (lamp1.lampOn == false && lamp2.lampOn == false);

            clide22.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && (lamp1.lampOn == false && lamp2.lampOn == false);
           

            // Both movable switches are now on; turning on the fixed one must light both lamps.
            clide10.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && (lamp1.lampOn == true && lamp2.lampOn == true);


            // Turning clide21 back off must leave exactly one lamp lit, either one.
            clide21.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            condition = condition && ((lamp1.lampOn == false && lamp2.lampOn == true) || (lamp1.lampOn == true && lamp2.lampOn == false));
  
            clide22.GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1.5f);
            // With both movable switches off again, both lamps must go dark even though clide10
            // stays on.
            condition = condition && (lamp1.lampOn == false && lamp2.lampOn == false);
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
