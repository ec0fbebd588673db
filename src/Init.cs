using UnityEngine;

public class Init : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This only loads the Welcome scene; no other setup runs here.
		Application.LoadLevel("Welcome");
	}
}
