/*
 * Hides its object while the tracking event reports true by moving it to local (0, 0, -100), and
 * puts it back at the recorded local position when the event reports false.
 */
using UnityEngine;

public class MarkerGuard : MonoBehaviour {
	Vector3 startPosition;
	// Use this for initialization
	void Awake () {
		startPosition = gameObject.transform.localPosition;
		
		DefaultTrackableEventHandler.OnTrackChange += trackChange;
	}
	
	void Start(){
		// Overwrites the Awake value with the position at Start.
		startPosition = gameObject.transform.localPosition;
	}
	
	void trackChange(bool trackableStatus){
		Debug.Log("MarkerGuard "+trackableStatus);
		if(trackableStatus){
			hide();
		} else {
			show();
		}
	}
	
	void hide(){
		gameObject.transform.localPosition = new Vector3(0, 0, -100);
	}
	
	void show(){
		gameObject.transform.localPosition = startPosition;
	}
	
	void Destroy(){
		DefaultTrackableEventHandler.OnTrackChange -= trackChange;
	}
	
	void OnDestroy(){
		Destroy();
	}
}
