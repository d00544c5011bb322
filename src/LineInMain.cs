using UnityEngine;

public class LineInMain : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		// Picks a random z rotation between 0 and 360 degrees, once, when the object starts.
		gameObject.transform.rotation = Quaternion.Euler(0,0,Random.Range(0f,360f))  ;
	}
	

}
