/*
 * Slides a right panel in and out on click. If the linked LeftPanelClick's inOut is false, its
 * Click runs first and the "RightPanel" animation waits 0.2 s through wait. inOut true means the
 * next click plays "RightPanel".
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelClick : MonoBehaviour {

	public GameObject LeftPanel;

	public Animator anim;
	public bool inOut = true;
	void Start () 
	{
		gameObject.GetComponent<Image>().color = new Vector4(0,1,0,1);		
		gameObject.transform.parent.gameObject.GetComponent<Image>().color = new Vector4(1,0,0,1);
	}
	
	public void Click()
	{
		
		if(PlayerPrefs.GetInt("SoundOn")==1)
		{
			SoundManeger.instanse.click.Play();
		}

		if (inOut) 
		{
			if(!LeftPanel.GetComponent<LeftPanelClick>().inOut)
			{
				LeftPanel.GetComponent<LeftPanelClick>().Click();
				Invoke("wait" , 0.2f);
			}
			else
			{
				inOut=false;
				anim.Play ("RightPanel");
			}
			inOut=false;
		}
		else
		{
			inOut=true;
			anim.Play ("RightPanelOut");
		}
	}

	public void wait()
	{
		inOut=false;
		anim.Play ("RightPanel");
	}
}
