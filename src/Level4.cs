/*
 * Tests a single switch and lamp. When GameManeger.half is raised, Update turns the Klid1 switch
 * off. When GameManeger.canChekLevel is raised, ienum expects the Lamp off, clicks the switch and
 * expects the Lamp on 1.7 seconds later. click swaps img between two sprites, separate from the
 * check.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Level4 : MonoBehaviour {
	public Image img;
	public Sprite i1,i2;
	/// <summary>
	/// Public and reset to true in Update before each check starts.
	/// </summary>
	public bool condition = true;

	void Update () {
		if(GameManeger.half){
			GameManeger.half=false;
			// Both objects must exist before the switch state is read.
			if(GameObject.FindGameObjectWithTag("Klid1") &&  GameObject.FindGameObjectWithTag("Lamp")){
				if(GameObject.FindGameObjectWithTag("Klid1").GetComponentInChildren<Switch1>().klidOnOrOff){
					GameObject.FindGameObjectWithTag("Klid1").GetComponentInChildren<Switch1>().click();
				}
			}
		}
		if (GameManeger.canChekLevel) {
			condition = true;
			GameManeger.canChekLevel = false;
			StartCoroutine (ienum ());
		}	
	}
	IEnumerator ienum(){
		yield return new WaitForSeconds(.3f);
		if (GameObject.FindGameObjectWithTag ("Klid1") &&  GameObject.FindGameObjectWithTag("Lamp")) {
			condition=condition && !GameObject.FindGameObjectWithTag("Lamp").GetComponentInChildren<LampScript>().lampOn;
			GameObject.FindGameObjectWithTag ("Klid1").GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1.7f);
			condition=condition && GameObject.FindGameObjectWithTag("Lamp").GetComponentInChildren<LampScript>().lampOn;
		} else {
			condition = false;
		}
		if (condition) {
			GameManeger.win=true;
		} else {
			GameManeger.loose=true;
		}
	}

	public void click(){
		// Any sprite other than i1, null included, is replaced by i1.
		if (img.sprite == i1) {
			img.sprite = i2;
		} else {
			img.sprite = i1;
		}
	}
}
