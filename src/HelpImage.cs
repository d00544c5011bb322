using UnityEngine;
using UnityEngine.UI;
public class HelpImage : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Loads a sprite named after the current scene, so each scene using this needs a
        // same-named sprite under a Resources folder.
        gameObject.GetComponent<Image>().sprite=Resources.Load<Sprite>(Application.loadedLevelName);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
