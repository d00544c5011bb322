/*
 * Holds one persistent set of audio sources, reached through the static instanse. Awake keeps the
 * first instance, plays "FadeOffHome" on it and destroys later copies. It then maps this object's
 * AudioSource components to named fields by their index, so the component order decides which
 * sound each field plays.
 */
using UnityEngine;

public class SoundManeger : MonoBehaviour
{

	public static SoundManeger instanse = null;

	public Animator panelAnim;
	private AudioSource[] musics;
	public AudioSource createSim;
	public AudioSource click;
	public AudioSource bgMusic;
	public AudioSource gamePlayMusic;
	public AudioSource winMusic;
	public AudioSource looseMusic;
	public AudioSource etesaliMusic;
	public AudioSource sookhtMusic;
	public AudioSource switchClicMusic;
	public AudioSource darbazcon;
	public AudioSource zangIphone;
	public AudioSource bolandgoIphone;

	void Awake ()
	{
		
		if(instanse)
		{
			
			Destroy(gameObject);
		}
		else
		{
			panelAnim.Play ("FadeOffHome");
			instanse = this;
			DontDestroyOnLoad(gameObject);
		}

		musics = gameObject.GetComponents<AudioSource> ();

		createSim = musics [0];
		click = musics [1];
		bgMusic = musics [2];
		winMusic = musics [3];
		looseMusic = musics[4];
		etesaliMusic = musics[5];
		sookhtMusic = musics[6];
		switchClicMusic = musics [7];
		darbazcon = musics [8];
		zangIphone = musics [9];
		bolandgoIphone = musics [10];

		if (musics [11]) 
		{
			gamePlayMusic = musics [11];
		}
	}
	
	public void MuteSound()
	{
		for(int i=0 ; i < musics.Length ; i++)
		{
			musics[i].volume=0;
		}

	}
	
	/// <summary>
	/// Volumes use the same index order as the mapping in Awake. Index 0, createSim, stays silent,
	/// and sources past index 11 keep their current volume.
	/// </summary>
	public void UnMuteSound()
	{
		for (int i=0; i < musics.Length; i++) 
		{
			switch(i)
			{
			case 0 : musics[i].volume = 0f; break;
			case 1 : musics[i].volume = 0.124f ; break;
			case 2 : musics[i].volume = 0.699f; break;
			case 3 : musics[i].volume = 0.677f; break;
			case 4 : musics[i].volume = 0.697f ; break;
			case 5 : musics[i].volume = 0.408f ; break;
			case 6 : musics[i].volume = 0.021f; break ;
			case 7 : musics[i].volume = 0.486f; break;
			case 8 : musics[i].volume = 1f; break;
			case 9 : musics[i].volume = 1f; break ;
			case 10 : musics[i].volume = 1f ; break;
			case 11 : musics[i].volume = 1f ; break ;
			}
		}

	}
	
	
	public void PlayBg()
	{
		Invoke ("PlayBgMusic" , 1.3f);
	}
	/// <summary>
	/// After the 1.3 s delay, background music starts only if gameplay music isn't already playing.
	/// </summary>
	void PlayBgMusic()
	{
		if (!gamePlayMusic.isPlaying) 
		{
			bgMusic.Play ();
		}
	}
}
