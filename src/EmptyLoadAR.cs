/*
 * Forces a garbage collection on start, then immediately loads the AR scene.
 */
using UnityEngine;

public class EmptyLoadAR : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("/n"+
			" /n empty AR loader "+
			"/n /n ");
		System.GC.Collect();
		Application.LoadLevel("AR");
	}
}
