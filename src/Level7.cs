/*
 * Tests two switches against two lamps. The half phase stores both arrays and turns the switches
 * off. ienum requires both lamps off, clicks switch 0 and picks a branch by how many lamps lit. It
 * then clicks switch 1 and switch 0 again, checking the states expected for that branch.
 */
using UnityEngine;
using System.Collections;

public class Level7 : MonoBehaviour {
	public GameObject[] Clids;
	public GameObject[] Lamps;

	bool condition;
	void Update () {
		if(GameManeger.half){
			GameManeger.half=false;
			Clids= GameObject.FindGameObjectsWithTag("Klid1");
			Lamps= GameObject.FindGameObjectsWithTag("Lamp");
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
		// Both arrays come from the half phase rather than a fresh search.
		if (Clids.Length==2 && Lamps.Length==2) {
			LampScript lamp1=Lamps[0].GetComponentInChildren<LampScript>();
			LampScript lamp2=Lamps[1].GetComponentInChildren<LampScript>();
			condition = condition && !lamp1.lampOn && !lamp2.lampOn;
			Clids[0].GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1f);
			// Exactly one lamp lit after switch 0 leads here, and both lamps must then be on after
			// switch 1 and both off after switch 0 goes off again.
			if(lamp1.lampOn && !lamp2.lampOn || !lamp1.lampOn && lamp2.lampOn){
				Clids[1].GetComponentInChildren<Switch1> ().click ();
				yield return new WaitForSeconds (1.5f);
				condition = condition && lamp1.lampOn && lamp2.lampOn;
				Clids[0].GetComponentInChildren<Switch1> ().click ();
				yield return new WaitForSeconds (1.5f);
				condition = condition && !lamp1.lampOn && !lamp2.lampOn;
			}else{
				// Reached when both lamps or neither lit after switch 0. Both must be on after
				// switch 1, and exactly one must be on once switch 0 goes off.
				Clids[1].GetComponentInChildren<Switch1> ().click ();
				yield return new WaitForSeconds (1.5f);
				condition = condition && lamp1.lampOn && lamp2.lampOn;
				Clids[0].GetComponentInChildren<Switch1> ().click ();
				yield return new WaitForSeconds (1.5f);
				condition = condition && (lamp1.lampOn && !lamp2.lampOn || !lamp1.lampOn && lamp2.lampOn);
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
}
