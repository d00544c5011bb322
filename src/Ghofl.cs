/*
 * Shows the on sprite while p1 and p2 hold opposite tags "+" and "-", sets ghoflOn, and plays the
 * darbazcon clip once per connection when the SoundOn preference is 1. When the pair breaks,
 * Update schedules Off 0.6 s later, which rechecks the tags so that a brief drop does not switch
 * the image off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ghofl : MonoBehaviour
{

    public GameObject p1;
    public GameObject p2;
    public Sprite on;
    public Sprite off;
    public bool ghoflOn = false;
    /// <summary>
    /// Cleared when the clip starts and reset only by Off, so a held connection plays the clip
    /// once.
    /// </summary>
    bool canZang = true;

    void Update()
    {
        if ((p1.tag == "+" && p2.tag == "-") || (p1.tag == "-" && p2.tag == "+"))
        {
            gameObject.GetComponent<Image>().sprite = on;
            ghoflOn = true;
            if (PlayerPrefs.GetInt("SoundOn") == 1)
            {
                if (SoundManeger.instanse.darbazcon.isPlaying == false)
                {
                    if (canZang == true)
                    {
                        canZang = false;
                        SoundManeger.instanse.darbazcon.Play();
                    }
                }
            }
        }

        else
        {
            Invoke("Off", 0.6f);
        }
    }
    public void Off()
    {
        if (!((p1.tag == "+" && p2.tag == "-") || (p1.tag == "-" && p2.tag == "+")))
        {

            canZang = true;
            gameObject.GetComponent<Image>().sprite = off;
            ghoflOn = false;
        }
    }
}
