/*
 * Captures a screenshot without UI panels and shares it through an Android send intent. Click
 * restores normal time, hides every "Panel"-tagged object and calls invo 0.1 s later, so
 * ReadPixels reads a screen without them. invo encodes the capture to PNG and writes it to
 * persistentDataPath under a timestamped name. Outside the editor it sends an ACTION_SEND intent
 * with the file URI, a text naming the loaded level and the type image/png, started from the
 * current Unity activity.
 */
using UnityEngine;
using System;
using System.IO;

//کد مربوط به اسکرین شات
public class New : MonoBehaviour
{
	/// <summary>
	/// Filled by Click and read again by invo, so the same panels that were hidden are turned back
	/// on.
	/// </summary>
	public GameObject[] s;

	public void Click()
	{
		Time.timeScale = 1;
		s = GameObject.FindGameObjectsWithTag("Panel");//تمام پنل هارا پیدا میکندکه بعدا البته خاموش و روشن شوند
		for(int i=0 ; i<s.Length ; i++)
		{
			s[i].SetActive(false);
		}
		Invoke ("invo" , 0.1f);
	}
	
	public void invo()
	{
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height , TextureFormat.RGB24, true);
		screenTexture.ReadPixels( new Rect(0, 0,  Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		
		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);
		
		string destination = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);
		
		if(!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			
			//Set extra helps to pass data to the Intent
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);		
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT") , "Level "+ Application.loadedLevelName + "\nGet This Game From \nhttps://store.example/app/com.example.game/");
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			
			//Instantiate the class to trigger share
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"); 
			currentActivity.Call("startActivity", intentObject);
			
			// The panels come back only in this branch, after the share activity has been started.
			for(int i=0 ; i<s.Length ; i++)
			{
				s[i].SetActive(true);
			}
		}


	}

	// Update is called once per frame
	void Update () 
	{


	}
}
