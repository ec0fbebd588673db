/*
 * Returns a cone to the pose it had at Awake whenever CarControlRear raises OnReset.
 */
using UnityEngine;

public class ConeControll : MonoBehaviour {
	Vector3 startPosition;
	Quaternion startRotation;
	
	// Use this for initialization
	void Awake () {
		startPosition = gameObject.transform.position;
		startRotation = gameObject.transform.rotation;
		
		CarControlRear.OnReset += HandleCarControlOnReset;

	}
	
	void HandleCarControlOnReset ()
	{
		Reset();
	}
	
	void Reset(){
		if(gameObject != null){
			gameObject.transform.position = startPosition;
			gameObject.transform.rotation = startRotation;	
		}
	}
	
	void Destroy(){
		CarControlRear.OnReset -= HandleCarControlOnReset;
	}
	
	/// <summary>
	/// Removing the handler matters because the static event would otherwise keep calling into this
	/// destroyed component.
	/// </summary>
	void OnDestroy(){
		Destroy();
	}
}
