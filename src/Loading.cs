/*
 * A loading screen kept as a single instance: the first one survives scene loads and later copies
 * destroy themselves. LoadScreen shows the background, text and bar, plays loadAnim, and waits one
 * second. It then loads the scene asynchronously, updating the percent text and bar width each
 * frame until done, and hides them. Update also fades bgMusic while
 * LevelsManeger.musicGameIsReducing is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
	public static Loading instanse;
	public Animator anim;
	public GameObject background;
	public GameObject text;
	public GameObject progressBar;

	private int loadProgress;

	void Awake ()
	{
		if (instanse)
		{
			Destroy (gameObject);
		} 
		else
		{
			instanse = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	void Start ()
	{
		background.SetActive (false);
		text.SetActive (false);
		progressBar.SetActive (false);
	}

	public void LoadScreen (string s)
	{
        StartCoroutine(DisplayLoadingScreen(s));
    }

	void Update ()
	{
		if (LevelsManeger.musicGameIsReducing)
		{
			// Lowers volume by 0.6 per second; at 60 fps that is 0.01 per frame, so a volume of 1
			// reaches 0 in about 1.7 s.
			SoundManeger.instanse.bgMusic.volume -= 0.6f * Time.deltaTime;

		}
	}

	IEnumerator DisplayLoadingScreen (string level)
	{
		background.SetActive (true);
		text.SetActive (true);
		progressBar.SetActive (true);

		progressBar.transform.localScale = new Vector3 (0, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
		text.GetComponent<Text> ().text = "Loading " + 0 + " %";
		anim.Play ("loadAnim");


		yield return new WaitForSeconds (1);

		AsyncOperation async = SceneManager.LoadSceneAsync (level);


		while (!async.isDone)
		{
			// async.progress runs from 0 to 1; for example 0.45 shows "Loading 45 %" and scales
			// the bar to 0.45 of its width.
			loadProgress = (int)(async.progress * 100);
			text.GetComponent<Text> ().text = "Loading " + loadProgress + " %";
			progressBar.transform.localScale = new Vector3 (async.progress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
			yield return null;
		}


		background.SetActive (false);
		text.SetActive (false);
		progressBar.SetActive (false);
	}

}
