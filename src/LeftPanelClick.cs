/*
 * Toggles a left panel animation; when opening while the right panel's PanelClick has inOut false,
 * it first toggles that panel and plays LeftAnim 0.2 seconds later through wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeftPanelClick : MonoBehaviour {
    public GameObject RightPanel;
    public Animator anim;
    public bool inOut = true;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Image>().color = new Vector4(0f, 1f, 0f, 1f);
        gameObject.transform.parent.gameObject.GetComponent<Image>().color = new Vector4(1f, 0f, 0f, 1f);
    }

    public void Click()
    {
        // The click sound plays whether or not SoundOn is set.
        SoundManeger.instanse.click.Play();
        if (inOut)
        {
            if (!RightPanel.GetComponent<PanelClick>().inOut)
            {
                RightPanel.GetComponent<PanelClick>().Click();
                Invoke("wait", 0.2f);
            }
            else
            {
                inOut = false;
                anim.Play("LeftAnim");
            }
        }
        else
        {
            inOut = true;
            anim.Play("LeftAnimOut");
        }
    }

    public void wait()
    {
        inOut = false;
        anim.Play("LeftAnim");
    }
}
