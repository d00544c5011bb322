/*
 * Verifies a scene with one LampMahtabi object and two SwitchTabdil objects by driving the
 * switches itself. Update clears GameManeger.canChekLevel and starts ienum. After a wait, the
 * coroutine counts the tagged objects and clicks the switches in turn. After each click it checks
 * that the lamp has flipped from its previous state, then reports through GameManeger.win or
 * GameManeger.loose.
 */
using UnityEngine;
using System.Collections;

public class Level32 : MonoBehaviour {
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
		GameObject[] klidTabdils = GameObject.FindGameObjectsWithTag ("KlidTabdil");
		GameObject[] mahtabis = GameObject.FindGameObjectsWithTag ("Mahtabi");
		GameObject[] balasts = GameObject.FindGameObjectsWithTag ("MeghBa");
		GameObject[] starts = GameObject.FindGameObjectsWithTag ("StartMah");

		// All four counts must match exactly; otherwise the coroutine loses without clicking
		// anything.
		if (mahtabis.Length == 1 && balasts.Length == 1 && starts.Length == 1 && klidTabdils.Length==2) {
			// The starting lamp state picks the branch, so the expected readings alternate from
			// wherever the lamp started. Starting on, it must read off, on, off after the three
			// clicks.
			if (mahtabis [0].GetComponentInChildren<LampMahtabi> ().lampOn) {
				klidTabdils [0].GetComponentInChildren<SwitchTabdil> ().click ();
				// The 1.5 second wait gives each click time to reach the lamp before it is read.
				yield return new WaitForSeconds (1.5f);
				// condition only narrows through &&, so one wrong reading fails the whole check
				// even if later readings match.
				condition = condition && (!mahtabis [0].GetComponentInChildren<LampMahtabi> ().lampOn);
				klidTabdils [1].GetComponentInChildren<SwitchTabdil> ().click ();
				yield return new WaitForSeconds (1.5f);
				condition = condition && (mahtabis [0].GetComponentInChildren<LampMahtabi> ().lampOn);
				klidTabdils [0].GetComponentInChildren<SwitchTabdil> ().click ();
				yield return new WaitForSeconds (1.5f);
				condition = condition && (!mahtabis [0].GetComponentInChildren<LampMahtabi> ().lampOn);
			} else {
				// This mirrors the branch above: starting off, the lamp must read on, off, on
				// after clicking switch 0, then 1, then 0.
				klidTabdils [0].GetComponentInChildren<SwitchTabdil> ().click ();
				yield return new WaitForSeconds (1.5f);
				condition = condition && (mahtabis [0].GetComponentInChildren<LampMahtabi> ().lampOn);
				klidTabdils [1].GetComponentInChildren<SwitchTabdil> ().click ();
				yield return new WaitForSeconds (1.5f);
				condition = condition && (!mahtabis [0].GetComponentInChildren<LampMahtabi> ().lampOn);
				klidTabdils [0].GetComponentInChildren<SwitchTabdil> ().click ();
				yield return new WaitForSeconds (1.5f);
				condition = condition && (mahtabis [0].GetComponentInChildren<LampMahtabi> ().lampOn);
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
