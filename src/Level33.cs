/*
 * Wins when objects tagged ElectBa and Mahtabi both exist and the LampMahtabi under Mahtabi is on
 * about 1.5 seconds after GameManeger.canChekLevel is raised; otherwise it loses.
 */
using UnityEngine;
using System.Collections;

public class Level33 : MonoBehaviour {
	public GameObject[] Lamps;

	bool condition;
	void Update () {
		if (GameManeger.canChekLevel) {
			condition = true;
			GameManeger.canChekLevel = false;
			StartCoroutine (ienum ());
		}	
	}

	IEnumerator ienum(){
		yield return new WaitForSeconds (1f);
		Lamps = GameObject.FindGameObjectsWithTag ("Lamp");

		// A missing object of either tag converts to false here, so the check goes straight to
		// loose.
		if (GameObject.FindGameObjectWithTag ("ElectBa") && GameObject.FindGameObjectWithTag ("Mahtabi")) {
			yield return new WaitForSeconds (.5f);
			if (!GameObject.FindGameObjectWithTag ("Mahtabi").GetComponentInChildren<LampMahtabi> ().lampOn) {
				condition = false;
			}
			yield return new WaitForSeconds (1f);
		} else {
			condition = false;
		}
		if (condition) {
			GameManeger.win = true;
		} else {
			GameManeger.loose = true;
		}
	}
}
