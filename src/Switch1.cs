/*
 * Toggles a switch sprite and its wire on click. Turning the switch off hides the wire, tags it
 * "empety" and clears klidOnOrOff; turning it on shows the wire again. Awake also starts a sweep
 * that runs every second, starting after one second, and clears Fiuz on every Empety whose isFiuz
 * is false.
 */
using UnityEngine;
using UnityEngine.UI;

//کد مربوط به فعال و غیر فعال کردن کلید پوش باتن و سویچ
public class Switch1 : MonoBehaviour 
{

	public Sprite  on;
	public Sprite  off;
	public GameObject sim;
	public bool fiz;
	public bool klidOnOrOff = true;


	public void fiuzing()
	{
		Empety[] e = FindObjectsOfType<Empety>();
		
		for(int i=0 ; i<e.Length ; i++)
		{
			if(e[i].GetComponent<Empety>().isFiuz == false)
			{
				e[i].GetComponent<Empety>().Fiuz=null;
			}
		}
		
	}
	public void Awake()
	{
		InvokeRepeating ("fiuzing" , 1 , 1);
		if (gameObject.tag == "Fiuz") 
		{
			ConnectPointsWithCubeMesh.explore = false;
		}

	}

	public void click()
	{
		if(PlayerPrefs.GetInt("SoundOn")==1)
		{
			
			SoundManeger.instanse.switchClicMusic.Play();
			
		}
		if( gameObject.GetComponent<Image>().sprite == on )
		{
			
			gameObject.GetComponent<Image>().sprite = off;
			if(sim)
			{
				sim.SetActive(false);
				sim.tag = "empety";
			}
			klidOnOrOff = false;

		}
		else 
		{
			
			gameObject.GetComponent<Image>().sprite = on;
			if(sim)
			{
				sim.SetActive(true);
			}
			klidOnOrOff = true;

		}

	}

}
