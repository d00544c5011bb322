/*
 * Judges the level. When GameManeger.canChekLevel is raised, Update clears it and starts a
 * coroutine that waits one second, then sets win if a Lamp-tagged object's LampScript reports
 * lampOn, else loose.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Level1 : MonoBehaviour
{

    void Update()
    {


        if (GameManeger.canChekLevel)
        {
            GameManeger.canChekLevel = false;
            StartCoroutine(ienum());
        }
    }

    IEnumerator ienum()
    {
        yield return new WaitForSeconds(1);
        if (GameObject.FindGameObjectWithTag("Lamp") && GameObject.FindGameObjectWithTag("Lamp").GetComponentInChildren<LampScript>().lampOn == true)
        {
            GameManeger.win = true;
          
        }
        else
        {
            GameManeger.loose = true;
        }
    }


}
