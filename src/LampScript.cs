/*
 * Lights a two-terminal lamp when point1 and point2 carry "faz" and "nol" in either order, checked
 * each frame. Back sets turn before its first yield, so it starts once per switch-on and flickers
 * between on1 and on2 for 0.3 seconds. A lost connection schedules Off 0.6 seconds later, and Off
 * rechecks the tags before Offco shows the off sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LampScript : MonoBehaviour
{
	
    public Sprite on1;
    public Sprite on2;
    public Sprite off;
    public GameObject point1;
    public GameObject point2;
    public bool turn;
    public GameObject sim;
    public bool lampOn;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


        if (point1.tag == "faz" && point2.tag == "nol" || point1.tag == "nol" && point2.tag == "faz")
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
                Invoke("Off", 0.6f);
            }
        }
    }

    IEnumerator Back()
    {
        lampOn = true;
        turn = true;
        gameObject.GetComponent<Image>().sprite = on1;
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<Image>().sprite = on2;
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<Image>().sprite = on1;
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<Image>().sprite = on2;
    }

    public void Off()
    {
		// Together the two tests pass only when neither valid order holds, for example "faz" with
		// "faz".
		if (point1.tag != "faz" || point2.tag != "nol")
        {
            if (point1.tag != "nol" || point2.tag != "faz")
            {
                StartCoroutine(Offco());
            }
        }
    }

    IEnumerator Offco()
    {

        turn = false;
        gameObject.GetComponent<Image>().sprite = on1;
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<Image>().sprite = off;
        lampOn = false;
    }


}
