/*
 * Swaps between two pairs of crossing wires on click. With sprite on, sim1 and sim2 are shown;
 * with sprite off, sim3 and sim4 are shown. The pair being hidden is retagged "empety", and the
 * wires change only when all four are assigned.
 */
using UnityEngine;
using UnityEngine.UI;


//فعال و غیر فعال کردن سیم هایی که روی هم افتاده اند
public class Salibi : MonoBehaviour 
{

	public Sprite  on;
	public Sprite  off;
public GameObject sim1;
public GameObject sim2;
public GameObject sim3;
public GameObject sim4;
	public void click()
	{

		if(PlayerPrefs.GetInt("SoundOn")==1)
		{
			
			SoundManeger.instanse.switchClicMusic.Play();
			
		}
		if( gameObject.GetComponent<Image>().sprite == on )
		{
			
			gameObject.GetComponent<Image>().sprite = off;
			
			if(sim1 && sim2 && sim3 && sim4)
			{
				sim1.SetActive(false);
				sim2.SetActive(false);
				
				
				
				sim3.SetActive(true);
				sim4.SetActive(true);

				sim1.tag = "empety";
				sim2.tag = "empety";

			}
			




		}
		else 
		{
			if(sim1 && sim2 && sim3 && sim4)
			{
				
				// In this branch the sprite changes back only when all four wires are assigned.
				gameObject.GetComponent<Image>().sprite = on;

				sim1.SetActive(true);
				sim2.SetActive(true);
				
				sim3.SetActive(false);
				sim4.SetActive(false);

				sim3.tag = "empety";
				sim4.tag = "empety";





			}
		}

	}

}
