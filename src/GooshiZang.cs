/*
 * Shows the image by setting its alpha to 1 and sets zang while DpichGooshi is tagged D, pC is
 * tagged C and pE carries either polarity. It plays the zangIphone clip once per connection when
 * sound is on. A failed test schedules Off 0.6 s later, which hides the image with alpha 0 unless
 * the condition has returned.
 */
using UnityEngine;
using UnityEngine.UI;

public class GooshiZang : MonoBehaviour
{
    public GameObject DpichGooshi;
    public GameObject pE;

    public GameObject pC;
    public bool zang;
    bool canZang = true;

    void Update()
    {


        // Rings when DpichGooshi is tagged D, pC is tagged C, and pE carries either polarity. The
        // two pE branches differ only in sign.
        if (DpichGooshi.tag == "D" && ((pE.tag == "+" && pC.tag == "C") || (pE.tag == "-" && pC.tag == "C")))
        {
            zang = true;
            gameObject.GetComponent<Image>().color = new Vector4(1, 1, 1, 1);
            if (PlayerPrefs.GetInt("SoundOn") == 1)
            {
                if (SoundManeger.instanse.zangIphone.isPlaying == false)
                {
                    if (canZang == true)
                    {
                        canZang = false;
                        SoundManeger.instanse.zangIphone.Play();
                    }
                }
            }
        }
        else
            Invoke("Off", 0.6f);

    }

    public void Off()
    {
        // Unlike the sibling scripts, canZang is reset whether or not the condition holds, so an
        // Off that runs after the condition returns lets the clip play again once it stops.
        canZang = true;
        if (!(DpichGooshi.tag == "D" && ((pE.tag == "+" && pC.tag == "C") || (pE.tag == "-" && pC.tag == "C"))))
        {
            gameObject.GetComponent<Image>().color = new Vector4(1, 1, 1, 0);
            zang = false;
        }
    }
}
