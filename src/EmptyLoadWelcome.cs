/*
 * Forces a garbage collection on start, then loads the base_gui_setup scene.
 */
using UnityEngine;

public class EmptyLoadWelcome : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("/n"
			+"/n empty welcome loader "
			+"/n /n");
		System.GC.Collect();
		Application.LoadLevel("base_gui_setup");
	}
}
