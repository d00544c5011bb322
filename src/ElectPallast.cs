/*
 * Each frame, checks whether p1 and p2 carry the tags "nol" and "faz", in either order. If they
 * do, it tags p3 to p6 as start/output points and sets tagByCode on their Empety. Otherwise it
 * clears those flags and resets all four tags to "empety".
 */
using UnityEngine;

public class ElectPallast : MonoBehaviour {

    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    public GameObject p4;
    public GameObject p5;
    public GameObject p6;

    void Update()
    {
        if(p1.tag == "nol" && p2.tag == "faz" || p2.tag == "nol" && p1.tag == "faz")
        {
            p3.tag = "start";
            p6.tag = "start1";
            p4.tag = "nol";
            p5.tag = "fazPal";
            // tagByCode is set together with the tags and cleared before they are reset, so flags
            // and tags always change in the same frame.
            p3.GetComponent<Empety>().tagByCode = true;
            p4.GetComponent<Empety>().tagByCode = true;
            p5.GetComponent<Empety>().tagByCode = true;
            p6.GetComponent<Empety>().tagByCode = true;
        }else
        {
            p3.GetComponent<Empety>().tagByCode = false;
            p4.GetComponent<Empety>().tagByCode = false;
            p5.GetComponent<Empety>().tagByCode = false;
            p6.GetComponent<Empety>().tagByCode = false;
            p3.tag = "empety";
            p6.tag = "empety";
            p4.tag = "empety";
            p5.tag = "empety";
        }
    }
}
