/*
 * Verifies a one-lamp circuit with one KlidSalibi switch and two KlidTabdil switches. Update
 * starts ienum on each canChekLevel signal. The coroutine clicks KlidSalibi twice, then
 * klidTabdils[0], klidTabdils[1] and klidTabdils[0], and requires the lamp to change state after
 * each of these five clicks. The result picks GameManeger.win or GameManeger.loose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level27 : MonoBehaviour
{
    public GameObject[] Lamps;
    bool codition;

    private void Update()
    {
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
        GameObject[] klidTabdils = GameObject.FindGameObjectsWithTag("KlidTabdil");
        GameObject[] klidSalibis = GameObject.FindGameObjectsWithTag("KlidSalibi");
        // The counts protect the fixed indices used below; any other count loses without clicking.
        if (klidSalibis.Length == 1 && this.Lamps.Length == 1 && klidTabdils.Length == 2)
        {
            // Comparing against the state read just before each click works from either starting
            // state: for example, lit, then unlit, then lit again across the two KlidSalibi
            // clicks.
            bool r = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            klidSalibis[0].GetComponentInChildren<Salibi>().click();
            yield return new WaitForSeconds(1.5f);
            // Each test is combined with the result so far, so a failure at any step loses.
            this.codition = this.codition && r != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;

            r = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            klidSalibis[0].GetComponentInChildren<Salibi>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && r != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;

            r = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            // The KlidTabdil clicks go 0, 1, 0, giving three more toggle tests.
            klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && r != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;

            r = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            klidTabdils[1].GetComponentInChildren<SwitchTabdil>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && r != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;

            r = this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;
            klidTabdils[0].GetComponentInChildren<SwitchTabdil>().click();
            yield return new WaitForSeconds(1.5f);
            this.codition = this.codition && r != this.Lamps[0].GetComponentInChildren<LampScript>().lampOn;

            yield return new WaitForSeconds(1);
        }
        else
        {
            this.codition = false;
        }

        // A win needs all five toggles.
        if (this.codition)
            GameManeger.win = true;
        else
            GameManeger.loose = true;
    }
}
