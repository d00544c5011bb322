/*
 * Builds the level-select screen from PlayerPrefs and sends level clicks to the loader. Awake
 * seeds the level keys once, then decorates each "LevelIcon" object. An unlocked icon gets a child
 * text with its name and a new colour. A locked icon gets a child image and a disabled button. The
 * icon named by "CorrentLevel" turns red. Click loads the chosen scene, but "∞" first needs the
 * purchase key to equal 5 and otherwise asks Soomla to buy the item. With sound on, a click also
 * sets musicGameIsReducing and starts gameplay music 0.5 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsManeger : MonoBehaviour
{
	public GameObject text;
	public GameObject image;
	public GameObject panelBuy;

	public static bool musicGameIsReducing=false;

	// Use this for initialization
	void Awake ()
	{
		if (PlayerPrefs.GetInt ("SoundOn") == 1) 
		{
			SoundManeger.instanse.UnMuteSound();
		}

		musicGameIsReducing = false;

		GameObject[] g = GameObject.FindGameObjectsWithTag ("LevelIcon");

		if (PlayerPrefs.GetInt ("BinahaiatIsBuyed") == 5) 
		{
			GameObject.Find("GoflBinahaiat").SetActive(false);
		}



		// GetInt returns 0 for a missing key, so this block runs only until "FirsTime" has been
		// set to 1. It locks every icon except the one named "1".
		if (PlayerPrefs.GetInt ("FirsTime") != 1) 
		{
			PlayerPrefs.SetInt("FirsTime" , 1);
			for(int i=0 ; i<g.Length ; i++)
			{
				PlayerPrefs.SetInt(g[i].name , 0);
				if(g[i].name=="1")
				{
					PlayerPrefs.SetInt(g[i].name , 1);
				}
			} 
			PlayerPrefs.SetString("CorrentLevel" , "1");

			PlayerPrefs.SetInt("∞" , 1);

		}
		
		// Each icon's GameObject name is both its PlayerPrefs key and its shown label, so renaming
		// an icon drops its saved unlock state.
		for(int i=0 ; i<g.Length ;i++)
		{
			int check = PlayerPrefs.GetInt(g[i].name);
			
			if(check==1)
			{
				GameObject textGetting = GameObject.Instantiate(text);
				textGetting.transform.SetParent(g[i].transform , false);
				textGetting.GetComponent<Text>().text = g[i].name;
				g[i].GetComponent<Image>().color = new Color(0,0.06274509f,1,1 );
			}
			else 
			{
				GameObject imageGeting = GameObject.Instantiate(image);
				imageGeting.transform.SetParent(g[i].transform , false);
				g[i].GetComponent<Button>().interactable = false;
			
			}
			
			if(g[i].name == PlayerPrefs.GetString("CorrentLevel"))
			{
				g[i].GetComponent<Image>().color = new Color(1,0,0,1 );
			}
		}
	}


	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			Loading.instanse.LoadScreen ("MainMenu");
		}	
	}






	public void Click(string s)
	{ 
		if (s == "∞") 
		{
			if(PlayerPrefs.GetInt("BinahaiatIsBuyed") == 5)
			{
				Loading.instanse.LoadScreen(s);
				if(PlayerPrefs.GetInt("SoundOn") == 1)
				{
					SoundManeger.instanse.click.Play();
					musicGameIsReducing = true;
					Invoke ("OpenGameSound" , 0.5f);
				}
			}
			else
			{
				Soomla.Store.StoreInventory.BuyItem("buyInfintiveLevel");
			}
		} 
		else 
		{
			Loading.instanse.LoadScreen(s);
			if(PlayerPrefs.GetInt("SoundOn") == 1)
			{
				musicGameIsReducing = true;
				SoundManeger.instanse.click.Play();
				Invoke ("OpenGameSound" , 0.5f);
			}
		}
	}

	public void OpenGameSound()
	{
		SoundManeger.instanse.gamePlayMusic.Play ();
	}

	public void mainMenu()
	{	
		Loading.instanse.LoadScreen ("MainMenu");
		if (PlayerPrefs.GetInt ("SoundOn") == 1) 
		{
			SoundManeger.instanse.click.Play();
		}
	}
}
