/*
 * Requires exactly three Lamp objects lit by one Klid1 switch. When GameManeger.half is raised,
 * Update stores the lamps and turns the switch off. The check then expects every lamp off, clicks
 * the switch and expects every lamp on 2.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Level5 : MonoBehaviour {
	public GameObject[] Lamps;

	bool condition;
	void Update () {
		if(GameManeger.half){
			GameManeger.half=false;
			// Lamps is filled only here, so ienum reads the array found during the half phase.
			Lamps= GameObject.FindGameObjectsWithTag("Lamp");
			if(GameObject.FindGameObjectWithTag("Lamp") && GameObject.FindGameObjectWithTag("Klid1")){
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
		yield return new WaitForSeconds(.7f);
		// Any lamp count other than three loses without clicking the switch.
		if (Lamps.Length==3 && GameObject.FindGameObjectWithTag ("Klid1")) {
			for(int i=0;i<Lamps.Length;i++)
				condition=condition&&!Lamps [i].GetComponentInChildren<LampScript> ().lampOn;

			GameObject.FindGameObjectWithTag ("Klid1").GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (2.3f);
			// The && fold means a single unlit lamp fails the check.
			for(int i=0;i<Lamps.Length;i++)
				condition=condition &&Lamps [i].GetComponentInChildren<LampScript> ().lampOn;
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
