/*
 * Wins when an IphonePanel object exists and its Panel reports panelOn about 1.5 seconds after
 * GameManeger.canChekLevel is raised; otherwise it loses.
 */
using UnityEngine;
using System.Collections;

public class Level35 : MonoBehaviour {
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

		if (GameObject.FindGameObjectWithTag ("IphonePanel")) {
			
			yield return new WaitForSeconds(.5f);
			// The panel is looked up again after the wait rather than reused from the existence
			// check.
			condition=condition && GameObject.FindGameObjectWithTag ("IphonePanel").GetComponentInChildren<Panel> ().panelOn;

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
