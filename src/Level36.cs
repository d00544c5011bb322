/*
 * Requires both IphonePanel and IponeGoo objects. The Panel must be on after half a second and the
 * Gooshi one second later, otherwise GameManeger.loose is set instead of win.
 */
using UnityEngine;
using System.Collections;

public class Level36 : MonoBehaviour {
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

		if (GameObject.FindGameObjectWithTag ("IphonePanel") && GameObject.FindGameObjectWithTag ("IponeGoo")) {
			
			yield return new WaitForSeconds(.5f);
			condition=condition && GameObject.FindGameObjectWithTag ("IphonePanel").GetComponentInChildren<Panel> ().panelOn;
			yield return new WaitForSeconds(1f);
			// gooshiOn is read a full second after panelOn, giving the second state time to follow
			// the first.
			condition=condition && GameObject.FindGameObjectWithTag ("IponeGoo").GetComponentInChildren<Gooshi> ().gooshiOn;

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
