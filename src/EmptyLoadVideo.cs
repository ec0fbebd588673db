/*
 * Clears the hideLangCtrl preference so that the language controls are kept, then loads the video
 * scene.
 */
using UnityEngine;

public class EmptyLoadVideo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("/n"+
				" /n empty video loader "+
				"/n /n ");
		PlayerPrefs.SetInt("hideLangCtrl", 0);
		Application.LoadLevel("video");
	}
}
