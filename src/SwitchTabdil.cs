/*
 * Routes a three-way switch between two wires on click: sprite on shows sim1, and sprite off shows
 * sim2. The hidden wire is retagged "empety". Each wire is touched only when assigned, so one side
 * may be left unset.
 */
using UnityEngine;
using UnityEngine.UI;


// کد مربوط به تغیر اتصال سیم مورد نظر سه جهته
public class SwitchTabdil : MonoBehaviour 
{
	
	public Sprite  on;
	public Sprite  off;
	public GameObject sim1;
	public GameObject sim2;



	public void click()
	{
		if(PlayerPrefs.GetInt("SoundOn")==1)
		{
			SoundManeger.instanse.switchClicMusic.Play();
		}
		if( gameObject.GetComponent<Image>().sprite == on )
		{
			gameObject.GetComponent<Image>().sprite = off;
			
			if(sim1)
			{
				sim1.SetActive(false);
			}
			
			if(sim2)
			{
				sim2.SetActive(true);
			}
			if(sim1)
	        {
				sim1.tag="empety";

			}
			
		}
		else 
		{
			gameObject.GetComponent<Image>().sprite = on;
			
			if(sim1)
			{
				sim1.SetActive(true);
			}
			
			if(sim2)
			{
				sim2.SetActive(false);
			}
			if(sim2)
			{
				sim2.tag="empety";

			}
		}

	}
	

}
