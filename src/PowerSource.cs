using UnityEngine;

//کد دستی برای دادن تگ قرمز و ابی به دو موقعیت ساعت
public class PowerSource : MonoBehaviour {


	public GameObject p1;
	public GameObject p2;

	// Update is called once per frame
	void Update () 
	{
		// While testing, p2 is "faz" and p1 is "nol"; otherwise both are Untagged.
		if (GameManeger.turnOnTest) 
		{
			p2.tag="faz";
			p1.tag="nol";
		}
		else
		{
			p2.tag ="Untagged";
			p1.tag="Untagged";
		}
	}
}
