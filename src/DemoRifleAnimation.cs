using UnityEngine;

public class DemoRifleAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Both branches spin the object 90 degrees per second about the vertical axis through
		// itself.
		if (Application.loadedLevelName == "MainMenu") {
						transform.RotateAround (transform.position, Vector3.up * 10, 90 * Time.deltaTime);
				} else {
						transform.RotateAround (transform.position, Vector3.up * 10, 90 * Time.deltaTime);
				}
	}
}
