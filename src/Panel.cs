/*
 * While pman and pmos carry opposite polarity tags, shows the on sprite, sets panelOn, and tags pa
 * to pd as A, B, C and D, the tags Gooshi, GooshiZang and PhoneKey compare against. When polarity
 * is lost, one Off is scheduled 0.6 s later, with canInvoke blocking repeats. Off untags the four
 * points if polarity is still absent, then re-arms.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel : MonoBehaviour
{
    public GameObject pmos;
    public GameObject pman;
    public GameObject pa;
    public GameObject pb;
    public GameObject pc;
    public GameObject pd;
    public Sprite on;
    public Sprite off;
    public bool panelOn = false;
    private bool canInvoke = true;

    void Update()
    {
        if ((pman.tag == "+" && pmos.tag == "-") || (pman.tag == "-" && pmos.tag == "+"))
        {
            panelOn = true;
            gameObject.GetComponent<Image>().sprite = on;

            pa.tag = "A";
            pb.tag = "B";
            pc.tag = "C";
            pd.tag = "D";
        }
        else
        {
            if (canInvoke)
            {
                Invoke("Off", 0.6f);
                canInvoke = false;
            }
        }
    }

    public void Off()
    {
        if (!((pman.tag == "+" && pmos.tag == "-") || (pman.tag == "-" && pmos.tag == "+")))
        {
            gameObject.GetComponent<Image>().sprite = off;

            pa.tag = "Untagged";
            pb.tag = "Untagged";
            pc.tag = "Untagged";
            pd.tag = "Untagged";
            panelOn = false;
        }
        canInvoke = true;
    }
}
