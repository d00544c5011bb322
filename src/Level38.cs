/*
 * Combines a switch-and-lamp test with the phone sequence. When GameManeger.half is raised, Update
 * turns the Klid1 switch off if it is on, so ienum starts from a known state. When
 * GameManeger.canChekLevel is raised, ienum requires five tagged objects and checks that clicking
 * the switch lights the lamp. It then runs the panel-button and phone-button presses with their
 * expected Ghofl and GooshiZang states. Finally it clicks the switch again and expects the panel
 * to be off. Any failed reading sets GameManeger.loose instead of win.
 */
using UnityEngine;
using System.Collections;

public class Level38 : MonoBehaviour {
	bool condition;

	void Update () {
		if(GameManeger.half){
			GameManeger.half=false;
			// When no Klid1 object exists, && stops before GetComponentInChildren is called on it.
			if(GameObject.FindGameObjectWithTag("Klid1") && GameObject.FindGameObjectWithTag("Klid1").GetComponentInChildren<Switch1>().klidOnOrOff){
				GameObject.FindGameObjectWithTag("Klid1").GetComponentInChildren<Switch1>().click();
			}
		}

		if (GameManeger.canChekLevel) {
			condition = true;
			GameManeger.canChekLevel = false;
			StartCoroutine (ienum ());
		}	
	}

	IEnumerator ienum(){
		yield return new WaitForSeconds (1f);

		if (GameObject.FindGameObjectWithTag ("IphonePanel") && GameObject.FindGameObjectWithTag ("IponeGoo") && GameObject.FindGameObjectWithTag ("IphoneDar") && GameObject.FindGameObjectWithTag ("Lamp") && GameObject.FindGameObjectWithTag ("Klid1")) {
			
			// The lamp must be off before the first click, which depends on the half phase having
			// switched it off.
			condition=condition&&!GameObject.FindGameObjectWithTag ("Lamp").GetComponentInChildren<LampScript>().lampOn;
			GameObject.FindGameObjectWithTag ("Klid1").GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1.5f);
			condition=condition&&GameObject.FindGameObjectWithTag ("Lamp").GetComponentInChildren<LampScript>().lampOn;

			yield return new WaitForSeconds(.5f);
			// panelOn is read while the switch is on and must be true here.
			condition=condition && GameObject.FindGameObjectWithTag ("IphonePanel").GetComponentInChildren<Panel> ().panelOn;

			yield return new WaitForSeconds(2f);
			condition = condition && !GameObject.FindGameObjectWithTag ("IphoneDar").GetComponentInChildren<Ghofl> ().ghoflOn;
			condition = condition && !GameObject.FindGameObjectWithTag ("IponeGoo").GetComponentInChildren<GooshiZang> ().zang;
			condition = condition && GameObject.FindGameObjectWithTag ("IponeGoo").GetComponentInChildren<Gooshi> ().gooshiOn;
			// Same order as the phone-only check: the button press must set zang, then the phone
			// Click must set ghoflOn.
			GameObject.FindGameObjectWithTag ("IphonePanel").GetComponentInChildren<PanelButton> ().ClickP ();
			yield return new WaitForSeconds(.4f);
			condition = condition && GameObject.FindGameObjectWithTag ("IponeGoo").GetComponentInChildren<GooshiZang> ().zang;
			yield return new WaitForSeconds(2f);
			GameObject.FindGameObjectWithTag ("IponeGoo").GetComponentInChildren<PhoneButton> ().Click ();
			yield return new WaitForSeconds(.4f);
			condition = condition && GameObject.FindGameObjectWithTag ("IphoneDar").GetComponentInChildren<Ghofl> ().ghoflOn;
			// The second click turns the switch back off, and the panel must then read off within
			// 1.5 seconds.
			GameObject.FindGameObjectWithTag ("Klid1").GetComponentInChildren<Switch1> ().click ();
			yield return new WaitForSeconds (1.5f);
			condition=condition && !GameObject.FindGameObjectWithTag ("IphonePanel").GetComponentInChildren<Panel> ().panelOn;
			yield return new WaitForSeconds(1f);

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
