/*
 * Each frame mirrors a "faz" tag across a pair of points. The partner of whichever point holds
 * "faz" becomes "fazPal" with tagByCode set. When neither holds it, both reset to "empety".
 */
using UnityEngine;

//کد دستی برای دادن تگ ابی به مثبت مقاومت
public class MeghPallast : MonoBehaviour {

	public GameObject p1;
	public GameObject p2;
	
	void Update ()
	{
		if(p1.tag=="faz")
		{
			p2.tag="fazPal";
			p2.GetComponent<Empety>().tagByCode=true;
			p1.GetComponent<Empety>().tagByCode=false;
			
		}
		else if(p2.tag=="faz")
		{
			p1.tag="fazPal";
			p1.GetComponent<Empety>().tagByCode=true;
			p2.GetComponent<Empety>().tagByCode=false;
		}
		else 
		{
			p1.tag="empety";
			p2.tag="empety";
			p1.GetComponent<Empety>().tagByCode=false;
			p2.GetComponent<Empety>().tagByCode=false;

		}





	}


}
