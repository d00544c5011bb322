/*
 * Shows the on sprite and sets gooshiOn while pa, pb and pc carry tags A, B and C and pe carries
 * either polarity. It plays the bolandgoIphone clip once per connection when the SoundOn
 * preference is 1. Otherwise Update schedules Off 0.6 s later, and Off repeats the same test
 * before clearing anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gooshi : MonoBehaviour
{

    public bool gooshiOn = false;
    public bool zang;
    public GameObject pa;
    public GameObject pb;
    public GameObject pc;
    public GameObject pd;
    public GameObject pe;
    public GameObject pf;
    public Sprite on;
    public Sprite off;
    bool canZang = true;

    void Update()
    {

        if (pa.tag == "A" && pb.tag == "B" && pc.tag == "C" && (pe.tag == "+" || pe.tag == "-"))
        {
            gameObject.GetComponent<Image>().sprite = on;
            if (PlayerPrefs.GetInt("SoundOn") == 1)
            {
                if (SoundManeger.instanse.bolandgoIphone.isPlaying == false )
                {
                    // canZang keeps the clip from restarting while the condition holds; Off resets
                    // it once the circuit breaks.
                    if (canZang == true)
                    {
                        canZang = false;
                        SoundManeger.instanse.bolandgoIphone.Play();
                    }
                }
            }
            gooshiOn = true;
        }

        else
            Invoke("Off", 0.6f);

    }

    public void Click()
    {
    }
    public void Off()
    {
        // Repeats Update's test so that a condition which returned within the 0.6 s delay keeps
        // the image on and canZang unchanged.
        if (!(pa.tag == "A" && pb.tag == "B" && pc.tag == "C" && (pe.tag == "+" || pe.tag == "-")))
        {
            canZang = true;
            gameObject.GetComponent<Image>().sprite = off;
            gooshiOn = false;
        }
    }
}
