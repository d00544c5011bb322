/*
 * Tests two switches against one lamp. The half phase turns both Klid1 switches off. ienum clicks
 * switch 0 and passes at once if the lamp lit. Otherwise it turns switch 0 back off and switch 1
 * on, and passes only if the lamp lights then. click and click2 toggle the sprites of img and
 * img2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Level8 : MonoBehaviour {
	public GameObject[] Clids;
	public Image img, img2;
	public Sprite i1,i2,i3,i4;

	bool condition;
	void Update () {
		if(GameManeger.half){
			GameManeger.half=false;
			Clids= GameObject.FindGameObjectsWithTag("Klid1");
			if(Clids.Length==2){
				for(int i=0;i<Clids.Length;i++){
					if(Clids[i].GetComponentInChildren<Switch1>().klidOnOrOff){
						Clids[i].GetComponentInChildren<Switch1>().click();
					}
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
		yield return new WaitForSeconds(1f);
		if (Clids.Length==2 && GameObject.FindGameObjectWithTag ("Lamp")) {
			LampScript lamp=GameObject.FindGameObjectWithTag("Lamp").GetComponentInChildren<LampScript>();
			// The lamp must be off before any click.
			condition = condition && !lamp.lampOn;
			Clids[0].GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1f);
			// Either switch alone must be able to light the lamp; if switch 0 fails, switch 1 gets
			// the second chance.
			if(!lamp.lampOn){
				Clids[0].GetComponentInChildren<Switch1> ().click ();
				yield return new WaitForSeconds (1f);
				Clids[1].GetComponentInChildren<Switch1> ().click ();
				yield return new WaitForSeconds (1f);
				if(!lamp.lampOn){
					condition=false;
				}
			}
			yield return new WaitForSeconds (1.5f);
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
		// Any sprite other than i1 becomes i1, so img alternates between i1 and i2.
		if (img.sprite == i1) {
			img.sprite = i2;
		} else {
			img.sprite = i1;
		}
	}
	public void click2(){
		// Works the same way as click, for img2 with i3 and i4.
		if (img2.sprite == i3) {
			img2.sprite = i4;
		} else {
			img2.sprite = i3;
		}
	}
}
