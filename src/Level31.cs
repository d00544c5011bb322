/*
 * Checks the scene once each time GameManeger.canChekLevel is raised. Update clears the flag and
 * starts ienum, which waits, counts objects by tag and reads LampMahtabi states. It then sets
 * either GameManeger.win or GameManeger.loose.
 */
using UnityEngine;
using System.Collections;

public class Level31 : MonoBehaviour {
	public GameObject[] Lamps;
	public GameObject[] klids;

	bool condition;
	void Update () {
		klids = GameObject.FindGameObjectsWithTag ("Klid1");
		if (GameManeger.canChekLevel) {
			condition = true;
			// Clearing the flag before starting the coroutine gives one check per raise; without
			// it a new coroutine would start on every frame.
			GameManeger.canChekLevel = false;
			StartCoroutine (ienum ());
		}	
	}

	IEnumerator ienum(){
		yield return new WaitForSeconds (1f);
		Lamps = GameObject.FindGameObjectsWithTag ("Lamp");
		GameObject[] mahtabis = GameObject.FindGameObjectsWithTag ("Mahtabi");
		GameObject[] balasts = GameObject.FindGameObjectsWithTag ("MeghBa");
		GameObject[] starts = GameObject.FindGameObjectsWithTag ("StartMah");

		// Each of the three tags needs exactly two objects; any other count, zero included, loses
		// without reading a lamp.
		if (mahtabis.Length == 2 && balasts.Length == 2 && starts.Length == 2) {
			yield return new WaitForSeconds (.5f);
			// Both LampMahtabi components must report lampOn, or condition drops to false.
			if (!mahtabis [0].GetComponentInChildren<LampMahtabi> ().lampOn) {
				condition = false;
			}
			if (!mahtabis [1].GetComponentInChildren<LampMahtabi> ().lampOn) {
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
