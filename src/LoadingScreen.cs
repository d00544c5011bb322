/*
 * Keeps one persistent fader across scenes and loads scenes behind a half-second fade. Awake keeps
 * the first instance and destroys later copies. Each LoadLevelWithFade starts Fade only while
 * canLoad is true and then clears it, so requests made during a fade are dropped.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour 
{

	public Animator canvas;
	public GameObject Image;
	public bool canLoad = true;
	public int levelCout = 1;



	public static LoadingScreen instanse;
	
	void Awake()
	{
		if(instanse)
		{

			Destroy(gameObject);
		}
		else
		{

			instanse = this;
			DontDestroyOnLoad(gameObject);
		}
		
	}

	public void LoadLevelWithFade(int levelN)
	{
		levelCout ++;
		if(canLoad)
		{
			StartCoroutine(Fade(levelN));
			canLoad = false;
		}
	}
	public void LoadLevelWithFade(string levelN)
	{


		// Like the int overload, a request while a fade is running is only counted.
		levelCout ++;
		if(canLoad)
		{
			StartCoroutine(Fade(levelN));
			canLoad = false;
		}
	}
	
	IEnumerator Fade(int leveName)
	{
		Image.SetActive(true);
		canvas.Play("FadeIn");
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(leveName);
		canvas.Play("FadeOut");
		yield return new WaitForSeconds(0.5f);
		Image.SetActive(false);
		canLoad = true;
		
	}

	IEnumerator Fade(string leveName)
	{

		Image.SetActive(true);
		canvas.Play("FadeIn");
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(leveName);
			canvas.Play("FadeOut");
			// This overload reopens canLoad before the fade-out wait, so another load can begin
			// while the overlay is still visible.
			canLoad = true;
		yield return new WaitForSeconds(0.5f);
		Image.SetActive(false);
		
	}

}
