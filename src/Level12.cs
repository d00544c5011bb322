/*
 * Tests a two-switch, four-lamp circuit. The half step collects the Klid1 and Lamp objects and
 * turns every switch off. The coroutine clicks switch 0, then 1, then 0, waiting one second after
 * each, and counts the lit lamps. It requires 0 lamps lit at the start, then 2, then 4, then 2.
 * Any other count or wrong object count sets loose; otherwise win.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Level12 : MonoBehaviour
{
  
    public GameObject[] Clids ;
    public GameObject[] Lamps;
  
    bool condition;
  
    void Update()
    {
        
        if (GameManeger.half)
        {
            GameManeger.half = false;

            Clids = GameObject.FindGameObjectsWithTag("Klid1");
            Lamps = GameObject.FindGameObjectsWithTag("Lamp");
            if (Clids.Length == 2 )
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
        if (Clids.Length == 2 && Lamps.Length == 4)
        {
            // Counts lit lamps after each click and is reset before every recount. Example: lamps
            // reading on, off, on, off after the first click give cout 2, which passes.
            int cout = 0;
            
            for (int i = 0; i < Lamps.Length; i++)
            {
                // Each lamp must be off before the first click; one lit lamp makes condition
                // false.
                condition = condition && (Lamps[i].GetComponentInChildren<LampScript>().lampOn == false);
            }

            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1);
            for (int i = 0; i < Lamps.Length; i++)
            {
                if(Lamps[i].GetComponentInChildren<LampScript>().lampOn==true)
                    cout++;
            }
            if (cout != 2) 
            {
                condition = false; 
            }


            cout = 0;
            Clids[1].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1);
            for (int i = 0; i < Lamps.Length; i++)
            {
                if (Lamps[i].GetComponentInChildren<LampScript>().lampOn == true)
                    cout++;
            }
            // Both switches on must light all four lamps.
            if (cout != 4)
            {
                condition = false;
            }


            cout = 0;
            Clids[0].GetComponentInChildren<Switch1>().click();
            yield return new WaitForSeconds(1);
            for (int i = 0; i < Lamps.Length; i++)
            {
                if (Lamps[i].GetComponentInChildren<LampScript>().lampOn == true)
                    cout++;
            }
            // With switch 0 back off, the count must fall back to 2, matching the lamps that
            // switch 1 alone lights.
            if (cout != 2)
            {
                condition = false;
            }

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
