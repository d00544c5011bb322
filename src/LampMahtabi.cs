/*
 * Drives a lamp image from the tags of four terminal points, checked each frame. Update switches
 * it on through Back when both the power and start conditions hold, and starts Off when they fail.
 * Off waits half a second and rechecks before switching off, so a brief drop leaves the lamp lit.
 * turn follows the shown sprite, while lampOn rises as soon as switching on begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// A lamp with two terminal pairs. It turns on when one pair has a plain live or neutral tag and
/// the other pair the opposite "Pal" tag, and the "start" and "start1" tags are also split across
/// the pairs.
/// </summary>
public class LampMahtabi : MonoBehaviour
{

    public Sprite on1;
    public Sprite on2;
    public Sprite off;
    public GameObject point1;
    public GameObject point2;

    public GameObject point3;
    public GameObject point4;

    public bool turn;
    public GameObject sim;
    /// <summary>
    /// Holds the power half of the condition; recomputed in Update and again in Off.
    /// </summary>
    bool exStart;
    public bool lampOn;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Example: point1 "nol" with point4 "fazPal" passes, but point1 "nol" with point3 "faz"
        // does not, because each side needs a plain tag facing the opposite "Pal" tag.
        if ((point1.tag == "nol" || point2.tag == "nol") && (point3.tag == "fazPal" || point4.tag == "fazPal") ||
            (point3.tag == "nol" || point4.tag == "nol") && (point1.tag == "fazPal" || point2.tag == "fazPal") ||
            (point1.tag == "faz" || point2.tag == "faz") && (point3.tag == "nolPal" || point4.tag == "nolPal") ||
            (point3.tag == "faz" || point4.tag == "faz") && (point1.tag == "nolPal" || point2.tag == "nolPal"))
        {
            exStart = true;
        }
        else
        {
            exStart = false;
        }

        if (exStart)
        {
            // Each point has one tag, so with point1 "nol" and point4 "fazPal" the lamp lights
            // only if, for example, point2 is "start1" and point3 is "start".
            if ((point1.tag == "start1" || point2.tag == "start1") && (point3.tag == "start" || point4.tag == "start") ||
                (point1.tag == "start" || point2.tag == "start") && (point3.tag == "start1" || point4.tag == "start1"))
            {
                if (!turn)
                {
                    if (PlayerPrefs.GetInt("SoundOn") == 1 && !SoundManeger.instanse.sookhtMusic.isPlaying)
                    {
                        SoundManeger.instanse.sookhtMusic.Play();
                    }

                    StartCoroutine(Back());
                }
            }

            else
            {
                if (turn)
                {
                    StartCoroutine(Off());
                }
            }

        }
        else
        {
            if (turn)
            {
                StartCoroutine(Off());
            }
        }
    }

    IEnumerator Back()
    {
        // lampOn rises at once, but turn only after the 0.3-second flash, when on2 shows.
        lampOn = true;
        gameObject.GetComponent<Image>().sprite = on1;
        yield return new WaitForSeconds(0.3f);
        gameObject.GetComponent<Image>().sprite = on2;
        turn = true;
    }

    IEnumerator Off()
    {

        
        yield return new WaitForSeconds(0.5f);
        if ((point1.tag == "nol" || point2.tag == "nol") && (point3.tag == "fazPal" || point4.tag == "fazPal") ||
           (point3.tag == "nol" || point4.tag == "nol") && (point1.tag == "fazPal" || point2.tag == "fazPal") ||
           (point1.tag == "faz" || point2.tag == "faz") && (point3.tag == "nolPal" || point4.tag == "nolPal") ||
           (point3.tag == "faz" || point4.tag == "faz") && (point1.tag == "nolPal" || point2.tag == "nolPal"))
        {
            exStart = true;
        }
        else
        {
            exStart = false;
        }


        // The negation of the full check in Update: the lamp goes off only if the condition still
        // fails after the wait.
        if (!exStart || (point1.tag != "start1" && point2.tag != "start1" || point3.tag != "start" && point4.tag != "start") &&
            (point1.tag != "start" && point2.tag != "start" || point3.tag != "start1" && point4.tag != "start1"))
        {
            lampOn = false;
            gameObject.GetComponent<Image>().sprite = on1;
            yield return new WaitForSeconds(0.3f);
            gameObject.GetComponent<Image>().sprite = off;
            turn = false;
        }
        
    }



}
