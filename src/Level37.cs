/*
 * Runs a scripted test when GameManeger.canChekLevel is raised. After confirming that IphonePanel,
 * IponeGoo and IphoneDar objects exist, ienum checks that the panel is on. It then presses the
 * panel button and the phone button itself and checks the resulting GooshiZang and Ghofl states
 * before setting win or loose.
 */
using UnityEngine;
using System.Collections;

public class Level37 : MonoBehaviour {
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

		if (GameObject.FindGameObjectWithTag ("IphonePanel") && GameObject.FindGameObjectWithTag ("IponeGoo") && GameObject.FindGameObjectWithTag ("IphoneDar")) {
			
			yield return new WaitForSeconds(.5f);
			condition=condition && GameObject.FindGameObjectWithTag ("IphonePanel").GetComponentInChildren<Panel> ().panelOn;

			yield return new WaitForSeconds(2f);
			// Before any press, ghoflOn and zang must both be false and gooshiOn must be true.
			condition = condition && !GameObject.FindGameObjectWithTag ("IphoneDar").GetComponentInChildren<Ghofl> ().ghoflOn;
			condition = condition && !GameObject.FindGameObjectWithTag ("IponeGoo").GetComponentInChildren<GooshiZang> ().zang;
			condition = condition && GameObject.FindGameObjectWithTag ("IponeGoo").GetComponentInChildren<Gooshi> ().gooshiOn;
			// Pressing the panel button must make zang true within the 0.4 second wait.
			GameObject.FindGameObjectWithTag ("IphonePanel").GetComponentInChildren<PanelButton> ().ClickP ();
			yield return new WaitForSeconds(.4f);
			condition = condition && GameObject.FindGameObjectWithTag ("IponeGoo").GetComponentInChildren<GooshiZang> ().zang;
			yield return new WaitForSeconds(2f);
			// The phone button Click must then make ghoflOn true on the IphoneDar object.
			GameObject.FindGameObjectWithTag ("IponeGoo").GetComponentInChildren<PhoneButton> ().Click ();
			yield return new WaitForSeconds(.4f);
			condition = condition && GameObject.FindGameObjectWithTag ("IphoneDar").GetComponentInChildren<Ghofl> ().ghoflOn;

			// These last waits only delay the result.
			yield return new WaitForSeconds(2f);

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
