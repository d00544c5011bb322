/*
 * Tests three Klid1 switches against one Lamp. The half phase stores the switches and turns them
 * all off. ienum then clicks them by array index and reads the lamp after each click, so the lamp
 * must light only while all three switches are on.
 */
using UnityEngine;
using System.Collections;

public class Level6 : MonoBehaviour {
	public GameObject[] Clids;

	bool condition;
	void Update () {
		if(GameManeger.half){
			GameManeger.half=false;
			Clids= GameObject.FindGameObjectsWithTag("Klid1");
			// With any other count nothing is switched off, and ienum later loses on Clids.Length.
			if(Clids.Length==3){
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
		if (Clids.Length==3 && GameObject.FindGameObjectWithTag ("Lamp")) {
			// The LampScript reference is cached, so every later reading comes from this same
			// lamp.
			LampScript lamp=GameObject.FindGameObjectWithTag("Lamp").GetComponentInChildren<LampScript>();
			condition = condition && !lamp.lampOn;
			// Expected trace: all switches off and lamp off; switch 0 on, lamp off; switch 1 on,
			// lamp off; switch 2 on, lamp on; switch 0 off, lamp off.
			Clids[0].GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1.5f);
			condition = condition && !lamp.lampOn;
			Clids[1].GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1.5f);
			condition = condition && !lamp.lampOn;
			Clids[2].GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1.5f);
			condition = condition && lamp.lampOn;
			Clids[0].GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1.5f);
			condition = condition && !lamp.lampOn;
			// Switch 0 goes back on and switch 1 goes off, leaving 0 and 2 on, and the lamp must
			// stay off.
			Clids[0].GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1.5f);
			Clids[1].GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1.5f);
			condition = condition && !lamp.lampOn;
		} else {
			condition = false;
		}
		if (condition) {
			GameManeger.win=true;
		} else {
			GameManeger.loose=true;
		}
	}
}
