/*
 * Works in two phases driven by GameManeger flags. When GameManeger.half is raised, Update gathers
 * the Klid1 switches, turns off any that are on and sorts them by whether their parent has a Move
 * component. When GameManeger.canChekLevel is raised, ienum clicks those stored switches in a
 * fixed order and checks the Mahtabi lamp and the single Lamp after each step. ienum reads the
 * switches stored by the half phase.
 */
using UnityEngine;
using System.Collections;

public class Level34 : MonoBehaviour {
	public GameObject[] Lamps;
	public GameObject[] Clids;
	GameObject clide21, clide22, clidF;

	bool condition;

	void Update () {
		if(GameManeger.half){
			GameManeger.half=false;
			Clids= GameObject.FindGameObjectsWithTag("Klid1");
			// With any count other than three, nothing is switched or sorted, and the later
			// Clids.Length check in ienum loses.
			if(Clids.Length==3){
				int q=0;
				for(int i=0;i<Clids.Length;i++){
					// Turning every switch off first gives ienum a known starting state.
					if(Clids[i].GetComponentInChildren<Switch1>().klidOnOrOff){
						Clids[i].GetComponentInChildren<Switch1>().click();
					}
					
					// q counts the Move-parented switches found so far: the first goes to clide21
					// and any later one to clide22. The switch without Move becomes clidF.
					if(Clids[i].transform.parent.GetComponent<Move>()){
						if(q==0){
							clide21=Clids[i];
							q++;
						}else{
							clide22=Clids[i];
						}
					}else{
						clidF=Clids[i];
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
		yield return new WaitForSeconds (1f);
		Lamps = GameObject.FindGameObjectsWithTag ("Lamp");
		// Clids here is the array stored by the half phase, not a fresh search.
		if (GameObject.FindGameObjectWithTag ("ElectBa") && GameObject.FindGameObjectWithTag ("Mahtabi") && Lamps.Length == 1 && Clids.Length==3) {
			yield return new WaitForSeconds (.5f);
			if( GameObject.FindGameObjectWithTag ("Mahtabi").GetComponentInChildren<LampMahtabi>().lampOn){
				condition = false;
			}
			if( Lamps[0].GetComponentInChildren<LampScript>().lampOn){
				condition = false;
			}
			// Expected sequence: both lights off at the start and after clidF, exactly one on
			// after clide21, both on after clide22, and both off once clidF is clicked again.
			clidF.GetComponentInChildren<Switch1>().click();
			yield return new WaitForSeconds (1.5f);
			if( GameObject.FindGameObjectWithTag ("Mahtabi").GetComponentInChildren<LampMahtabi>().lampOn){
				condition = false;
			}
			if( Lamps[0].GetComponentInChildren<LampScript>().lampOn){
				condition = false;
			}
			clide21.GetComponentInChildren<Switch1>().click();
			yield return new WaitForSeconds (1.5f);
			// Together with the next check, this fails when both lights are off or both are on, so
			// exactly one must be lit.
			if(!GameObject.FindGameObjectWithTag ("Mahtabi").GetComponentInChildren<LampMahtabi>().lampOn && !Lamps[0].GetComponentInChildren<LampScript>().lampOn){
				condition = false;
			}
			if(GameObject.FindGameObjectWithTag ("Mahtabi").GetComponentInChildren<LampMahtabi>().lampOn && Lamps[0].GetComponentInChildren<LampScript>().lampOn){
				condition = false;
			}
			clide22.GetComponentInChildren<Switch1>().click();
			yield return new WaitForSeconds (1.5f);
			if(!GameObject.FindGameObjectWithTag ("Mahtabi").GetComponentInChildren<LampMahtabi>().lampOn || !Lamps[0].GetComponentInChildren<LampScript>().lampOn){
				condition = false;
			}
			clidF.GetComponentInChildren<Switch1>().click();
			yield return new WaitForSeconds (1.5f);
			if( GameObject.FindGameObjectWithTag ("Mahtabi").GetComponentInChildren<LampMahtabi>().lampOn){
				condition = false;
			}
			if( Lamps[0].GetComponentInChildren<LampScript>().lampOn){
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
