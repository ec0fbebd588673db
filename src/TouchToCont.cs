using UnityEngine;

/// <summary>
/// Loads the welcome scene on the first touch; locktouch keeps later frames from loading it again.
/// </summary>
public class TouchToCont : MonoBehaviour {
	
	private bool locktouch = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0 && locktouch == false) {
			locktouch = true;
			Application.LoadLevel("EmptyLoadWelcome");
			Debug.Log("go via locktouch");
		}
	}
}
