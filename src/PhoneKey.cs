/*
 * Shows the on sprite while pC is tagged C and pE carries either polarity. Otherwise Off runs 0.6
 * s later and restores the off sprite only if the condition is still false, so brief drops don't
 * flicker.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoneKey : MonoBehaviour
{
    public GameObject pE;

    public GameObject pC;
    public Sprite on;
    public Sprite off;

    void Update()
    {
        if ((pE.tag == "+" && pC.tag == "C") || (pE.tag == "-" && pC.tag == "C"))
        {
            gameObject.GetComponent<Image>().sprite = on;
        }
        else
        {
            Invoke("Off", 0.6f);
        }
    }
    public void Off()
    {
        if (!((pE.tag == "+" && pC.tag == "C") || (pE.tag == "-" && pC.tag == "C")))
        {
            gameObject.GetComponent<Image>().sprite = off;
        }

    }

}
