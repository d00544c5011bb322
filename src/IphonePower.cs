/*
 * While Point1 and Point2 hold faz and nol in either order, tags pointF "+" and pointN "-" and
 * shows the on sprite, giving the polarity tags other scripts here test. When the inputs break,
 * one Off is scheduled 0.6 s later. canInvoke blocks further scheduling until Off runs, untags
 * both points if still broken, and re-arms.
 */
using UnityEngine;
using UnityEngine.UI;

public class IphonePower : MonoBehaviour
{
    public GameObject Point1;
    public GameObject Point2;

    public GameObject pointF;
    public GameObject pointN;
    public Sprite off;
    public Sprite on;
    private bool canInvoke = true;

    void Update()
    {
        if ((Point1.tag == "faz" && Point2.tag == "nol") || (Point1.tag == "nol" && Point2.tag == "faz"))
        {
            pointF.tag = "+";
            pointN.tag = "-";
            gameObject.GetComponent<Image>().sprite = on;
        }
        else
        {
            if (canInvoke)
            {
                canInvoke = false;
                Invoke("Off", 0.6f);
            }
        }
    }

    public void Off()
    {
        if (!((Point1.tag == "faz" && Point2.tag == "nol") || (Point1.tag == "nol" && Point2.tag == "faz")))
        {
            gameObject.GetComponent<Image>().sprite = off;
            pointF.tag = "Untagged";
            pointN.tag = "Untagged";
        }
        canInvoke = true;
    }
}
