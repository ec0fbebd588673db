/*
 * Waits one frame, plays a full-screen movie that a touch can cancel, then loads the
 * EmptyLoadWelcome scene.
 */
using UnityEngine;
using System.Collections;

public class VideoControll : MonoBehaviour {
	
	// Use this for initialization
	IEnumerator Start () {
		yield return null;
		iPhoneUtils.PlayMovie("T86_Iphone4_Edit.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch);
		Application.LoadLevel("EmptyLoadWelcome");
	}
}
