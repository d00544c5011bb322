/*
 * Handles a connection point on the board: it registers pointer presses with the object named
 * "Wire", passes its tag and its Fiuz reference to overlapping points, and reacts when a "nol"
 * point meets a "faz" point. OnTriggerEnter2D and OnTriggerStay2D both route into trigger. That
 * method records depend links, and Update then copies the depended-on tag every frame, so tags
 * spread along chains of overlapping points. A "nol"/"faz" contact outside a drag runs Etesal on
 * matching lamps and either clicks the Fiuz switch or destroys the touched Sims point, while
 * OnTriggerExit2D can reset tags and Fiuz links and removes points during a total drag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Empety : MonoBehaviour {

    public bool isFiuz;  //this is the fiuz or no
    public bool isSource;
    /// <summary>
    /// Point whose tag this one copies in Update while that point is active; trigger sets it,
    /// either on this point or on the other one.
    /// </summary>
    public GameObject depend;
    public bool condition;   //this is point depend or no
    /// <summary>
    /// Shared by every instance; each point that runs Start appends "1", so names grow as point1,
    /// point11, point111 and stay distinct within a session.
    /// </summary>
    public static string nam = "point";
    /// <summary>
    /// Etesal clears this while it runs and sets it back at its end, so trigger keeps at most one
    /// Etesal running per point.
    /// </summary>
    public bool canEtesal = true;
    public bool explore;   //Can SIm explore or no
    public bool isSmall;   //Is this point in minimum sim
    /// <summary>
    /// Written by the point that depends on this one, from its own Update.
    /// </summary>
    public GameObject unDepend;
    /// <summary>
    /// When true, Update leaves the tag alone after depend goes away.
    /// </summary>
    public  bool tagByCode;
    /// <summary>
    /// Lowered for one second by falseFiuzWork, so this point clicks the Fiuz switch at most once
    /// per second.
    /// </summary>
    public bool fiuzWork = true;
    /// <summary>
    /// Expected to carry Switch1; trigger shares it between touching points and OnTriggerExit2D
    /// clears it unless isFiuz is set.
    /// </summary>
    public GameObject Fiuz;


    // Use this for initialization
    public void Start() {
        // Points that carry a Sims component skip naming and pointer registration; the rest need
        // an active object named "Wire" with ConnectPointsWithCubeMesh and an EventTrigger on this
        // object.
        if (gameObject.GetComponent<Sims>() == null)
        {
            ConnectPointsWithCubeMesh par = GameObject.Find("Wire").GetComponent<ConnectPointsWithCubeMesh>();
            nam = nam + "1";
            gameObject.name = nam;

            EventTrigger trigger = GetComponent<EventTrigger>();

            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerDown;
            // The lambda reads gameObject.name when the event fires, so click and release receive
            // the name given just above.
            entry.callback.AddListener((eventData) => { par.click(gameObject.name); });
            trigger.triggers.Add(entry);

            EventTrigger.Entry entry2 = new EventTrigger.Entry();
            entry2.eventID = EventTriggerType.PointerUp;
            entry2.callback.AddListener((eventData) => { par.release(gameObject.name); });
            trigger.triggers.Add(entry2);

        }
    }

    void Update()
    {
        // While depend is active its tag overwrites this one every frame, so a tag change at the
        // source reaches each point chained behind it within a few frames.
        if (depend && depend.activeInHierarchy)
        {
            gameObject.tag = depend.tag;
            depend.GetComponent<Empety>().unDepend = gameObject;
        }

        else if (depend == null || !depend.activeInHierarchy)
        {

            // Otherwise a point tagged through a depend link falls back to "empety"; points with
            // condition false or tagByCode true keep their tag.
            if (condition && !tagByCode)
            {
                gameObject.tag = "empety";
            }

        }


    }

    public void trigger(Collider2D other)
    {
        // other's parent is expected to carry Empety, since every branch below reads it.
        if (ConnectPointsWithCubeMesh.canTransferTag && gameObject && other.gameObject)
        {

            // Fiuz moves both ways: this point first adopts the other's Fiuz, then pushes its own
            // back, so two touching points end with the same reference when either has one.
            if (other.gameObject.transform.parent.gameObject.GetComponent<Empety>().Fiuz)
            {
                Fiuz = other.transform.parent.gameObject.GetComponent<Empety>().Fiuz;
            }

            if (Fiuz)
            {
                other.transform.parent.gameObject.GetComponent<Empety>().Fiuz = Fiuz;
            }

            // Only an "empety" point takes a depend link, and only toward a point with a real tag;
            // "Untagged" never counts as a source. The next block is the mirror case with the
            // roles swapped.
            if (other.transform.parent.gameObject.tag == "empety" && gameObject.tag != "empety" && gameObject.tag != "Untagged")
            {
                other.transform.parent.gameObject.GetComponent<Empety>().depend = gameObject;
                other.transform.parent.GetComponent<Empety>().condition = true;

                if (Fiuz)
                {
                    other.transform.parent.gameObject.GetComponent<Empety>().Fiuz = Fiuz;
                }
            }

            if (other.transform.parent.gameObject.tag != "empety" && other.transform.parent.gameObject.tag != "Untagged" && gameObject.tag == "empety")
            {
                depend = other.transform.parent.gameObject;
                condition = true;

            }


            // Contact handling waits until no drag is in progress.
            if (!ConnectPointsWithCubeMesh.isDraging)
            {
                

                if (other.transform.parent.gameObject.tag == "nol" && gameObject.tag == "faz" ||
                        other.transform.parent.gameObject.tag == "faz" && gameObject.tag == "nol")
                {

                    GameObject[] lamps = GameObject.FindGameObjectsWithTag("Lighting");
                    for (int i = 0; i < lamps.Length; i++)
                    {
                        // A lamp belongs to this contact when its grandparent is other's parent.
                        if (lamps[i].transform.parent.transform.parent == other.gameObject.transform.parent)
                        {
                            // Etesal clears canEtesal before its first yield, so in this loop only
                            // the first matching lamp gets a coroutine, while the sound check
                            // still runs for each match.
                            if (canEtesal)
                            {
                                StartCoroutine(Etesal(lamps[i]));
                            }
                            if (PlayerPrefs.GetInt("SoundOn") == 1 && !SoundManeger.instanse.etesaliMusic.isPlaying)
                            {
                                SoundManeger.instanse.etesaliMusic.Play();
                            }
                        }
                    }


                    //explore

                    if (other.transform.parent.gameObject.GetComponent<Sims>() && !other.transform.parent.gameObject.GetComponent<Sims>().canDestroy)
                    {
                        // Great-grandparent of the collider, which is two levels above the touched
                        // Sims point.
                        GameObject sim2 = other.gameObject.transform.parent.gameObject.transform.parent.gameObject.transform.parent.gameObject;
                        if (Fiuz)
                        {
                            // With a Fiuz present, the contact clicks its Switch1 instead of
                            // destroying anything, limited by falseFiuzWork to once per second.
                            if (fiuzWork)
                            {
                                StartCoroutine(falseFiuzWork());
                                Fiuz.GetComponent<Switch1>().click();
                            }
                        }
                        else
                        {
                            // Includes inactive children, so a hidden Animator is found, switched
                            // on and played.
                            Animator anim = sim2.GetComponentInChildren<Animator>(true);
                            anim.gameObject.SetActive(true);
                            anim.Play("Dood");
                            if (PlayerPrefs.GetInt("SoundOn") == 1 && !SoundManeger.instanse.etesaliMusic.isPlaying)
                            {
                                SoundManeger.instanse.etesaliMusic.Play();
                            }

                            Image[] images = other.gameObject.transform.parent.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponentsInChildren<Image>();

                            for (int w = 0; w < images.Length; w++)
                            {
                                // Every Image under sim2 is greyed to 0.85 before the touched
                                // point is destroyed.
                                images[w].color = new Vector4(0.85f, 0.85f, 0.85f, 1f);
                            }

                            Destroy(other.transform.parent.gameObject);
                        }
                    }
                    // Set on every "nol"/"faz" contact outside a drag, whether or not anything was
                    // destroyed.
                    explore = true;
                }
            }


        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (gameObject)
        {
            trigger(other);
        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (gameObject)
        {
            trigger(other);
        }
    }



    /// <summary>
    /// Uses scaled time, so while Time.timeScale is 0 the lockout does not end.
    /// </summary>
    IEnumerator falseFiuzWork()
    {
        fiuzWork = false;
        yield return new WaitForSeconds(1f);
        fiuzWork = true;

    }

    /// <summary>
    /// Animates and then destroys the lamp's grandparent, the object holding the LineRenderer,
    /// about 0.3 seconds after the contact.
    /// </summary>
    IEnumerator Etesal(GameObject f)
    {
        canEtesal = false;
        if (PlayerPrefs.GetInt("Vibre") == 1)
        {
            Vibration.Vibrate(220);
        }

        f.transform.parent.transform.parent.gameObject.GetComponent<LineRenderer>().enabled = false;  //close lin
        Animator[] animator = f.transform.parent.transform.parent.gameObject.GetComponentsInChildren<Animator>();  //animation
        for (int i = 0; i < animator.Length; i++)
        {
            animator[i].Play("etesali");
            animator[i].gameObject.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
        }


        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < animator.Length; i++)
        {
            // Skips animators destroyed during the wait.
            if (animator[i])
            {
                animator[i].Play("Idle");
                animator[i].gameObject.GetComponent<SpriteRenderer>().color = new Vector4(0f, 0f, 0f, 0f);
            }

        }
       
        GameObject.Find("Wire").GetComponent<ConnectPointsWithCubeMesh>().isMousePressed = false;
        GameObject.Find("Wire").GetComponent<ConnectPointsWithCubeMesh>().firstTime = false;
        canEtesal = true;
        Destroy(f.transform.parent.transform.parent.gameObject);
    }


    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving contact drops this point back to "empety" unless it is a source; Update may
        // retag it on the next frame if depend is still active.
        if (!isSource)
        {
            gameObject.tag = "empety";
        }

        // Unless isFiuz is set, the Fiuz link is cleared on both sides when contact ends.
        if (!isFiuz)
        {
            other.transform.parent.gameObject.GetComponent<Empety>().Fiuz = null;
            gameObject.GetComponent<Empety>().Fiuz = null;
        }
        

        // During a total drag, an exiting collider whose parent has no Sims is removed on its own,
        // while a Sims point is removed whole, but only when its canDestroy allows it.
        if (ConnectPointsWithCubeMesh.totalDrag)
        {
            if (!other.gameObject.transform.parent.gameObject.GetComponent<Sims>())
            {
                Destroy(other.gameObject);
            }
            else if (other.gameObject.transform.parent.gameObject.GetComponent<Sims>().canDestroy)
            {
                Destroy(other.gameObject.transform.parent.gameObject);
                if (!isFiuz)
                {
                    Fiuz = null;
                }
            }
        }

    }




}
