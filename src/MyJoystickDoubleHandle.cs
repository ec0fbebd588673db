/*
 * Runs two touch pads, JoystickH and JoystickV, in one component. Each active touch is raycast
 * once and its hit is checked against both pad names; a matching pad moves its handle to the hit
 * point, sets its localAxis and pauses its animation on the direction frame. heldH and heldV
 * record which pads a touch has claimed this frame, so a later touch that misses a pad does not
 * reset one an earlier touch holds. The shared held flag decides whether both animations fall back
 * to clip 1 after the loop.
 */
using UnityEngine;

public class MyJoystickDoubleHandle : MonoBehaviour {
	
	public Camera RayCamera;
	
	public GameObject JoystickV, JoystickH;

	public Transform HandleH, AreaClipH;
	private tk2dAnimatedSprite areaAnimationH;
	public Transform HandleV, AreaClipV;
	private tk2dAnimatedSprite areaAnimationV;

	public Vector2 localAxisH, localAxisV;

	private float multiplier = 1f;
	private float axisMaximum = 0.3f;
	
	public int registeredFinger = -1;
	private bool held;
	public float maxAxisReach = 128f;

	// Use this for initialization
	void Awake () {
		localAxisH = Vector2.zero;
		localAxisV = Vector2.zero;
		areaAnimationH = AreaClipH.GetComponent<tk2dAnimatedSprite>();
		areaAnimationV = AreaClipV.GetComponent<tk2dAnimatedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// Reset every frame; only touches seen in this frame's loop keep a pad claimed.
		bool heldH = false, heldV = false;
		foreach(Touch touch in Input.touches){
			if((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled)){
				
			}else{
				Ray ray = RayCamera.ScreenPointToRay(touch.position);
				RaycastHit hit = new RaycastHit();
                //resolve horizontal dpad
				if (Physics.Raycast(ray, out hit, 1000)){
					if (hit.collider.gameObject.name == JoystickH.gameObject.name) {
						held = true;
						heldH = true;
						registeredFinger = touch.fingerId;

						Vector3 point = new Vector3(hit.point.x, hit.point.y, 0);
						HandleH.position = point;
						localAxisH = new Vector2(normalizeAxis(HandleH.localPosition.x), normalizeAxis(HandleH.localPosition.y));
						
						float angle = Mathf.Atan2(localAxisH.y, localAxisH.x) * Mathf.Rad2Deg; // returns -180 to 180
						
						int frameNumber = GetFrameBasedOnAngle(angle);
						Debug.Log("frm: " + frameNumber + " > " + areaAnimationH.isPlaying());
						// Clip 0 restarts only when another clip is current; Resume, SetFrame and
						// Pause then hold it on the angle's frame.
						if(areaAnimationH.clipId != 0){
							areaAnimationH.clipId = 0;
							areaAnimationH.Play();
						}
						areaAnimationH.Resume();
						areaAnimationH.SetFrame(frameNumber);
						areaAnimationH.Pause();
						
					}else if(!heldH){
						// A pad that an earlier touch holds this frame is kept.
						held = heldV;
						HandleH.localPosition  = Vector3.zero; 				
						localAxisH = Vector2.zero;

					}
				
				//resolve vertical dpad
					if (hit.collider.gameObject.name == JoystickV.gameObject.name) {
						held = true;
						heldV = true;
						registeredFinger = touch.fingerId;

						Vector3 point = new Vector3(hit.point.x, hit.point.y, 0);
						HandleV.position = point;
						localAxisV = new Vector2(normalizeAxis(HandleV.localPosition.x), normalizeAxis(HandleV.localPosition.y));
						
						float angle = Mathf.Atan2(localAxisV.y, localAxisV.x) * Mathf.Rad2Deg; // returns -180 to 180
						int frameNumber = GetFrameBasedOnAngle(angle);
						Debug.Log("frm: " + frameNumber + " > " + areaAnimationV.isPlaying());
						if(areaAnimationV.clipId != 0) {
							areaAnimationV.clipId = 0;
							areaAnimationV.Play();
						}
						areaAnimationV.Resume();
						areaAnimationV.SetFrame(frameNumber);
						areaAnimationV.Pause();

					}else if(!heldV){
						// Resets only the vertical pad; held keeps whatever the horizontal check
						// set.
						HandleV.localPosition  = Vector3.zero; 				
						localAxisV = Vector2.zero;
						
					}

				}
			}
			
			//if down handlle the problem
			if((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled)){

				// Any touch ending or cancelling resets both pads and held, whichever finger it
				// was; an active touch later in the list can claim a pad again in the same frame,
				// one earlier in the list cannot.
				held = false;
				localAxisH = Vector2.zero;
				HandleH.localPosition  = Vector3.zero;
				localAxisV = Vector2.zero;
				HandleV.localPosition  = Vector3.zero; 				
			}
		}
		// Both animations return to clip 1 together; the clipId checks keep them from restarting
		// each frame.
		if(!held){
			if(areaAnimationH.clipId != 1) {
				areaAnimationH.clipId = 1;
				areaAnimationH.Play();
			}
			if(areaAnimationV.clipId != 1) {
				areaAnimationV.clipId = 1;
				areaAnimationV.Play();
			}
		}
	}
	
	private float normalizeAxis(float axpos){
		
		//limitate axis to its maximum
		if(axpos > maxAxisReach) axpos = maxAxisReach;
		
		return axpos/maxAxisReach;
	}
	
	/// <summary>
	/// Maps the handle angle to frames 0 to 8 over the upper half circle in about 22.5 degree bands
	/// and to 16 minus that below, e.g. 30 gives 1 and -30 gives 15.
	/// </summary>
	private int GetFrameBasedOnAngle(float angle){
		
		bool bottomside = false;
		
		if(angle < 0f){
			bottomside = true;
			angle = Mathf.Abs(angle);
		}
		
		int framenumber = 0;
		if(angle > 0f && angle <= 11.5f){
			framenumber = 0;
		}
		if(angle > 11.5f && angle <= 34.5){
			framenumber = 1;
		}
		if(angle > 34.5f && angle <= 56.5){
			framenumber = 2;
		}
		if(angle > 56.5f && angle <= 79f){
			framenumber = 3;
		}
		if(angle > 79f && angle <= 101.5){
			framenumber = 4;
		}
		if(angle > 101.5f && angle <= 124f){
			framenumber = 5;
		}
		if(angle > 124f && angle <= 146.5){
			framenumber = 6;
		}
		if(angle > 146.5f && angle <= 169f){
			framenumber = 7;
		}
		if(angle > 169f && angle <= 180f){
			framenumber = 8;
		}
		if(bottomside) {
			framenumber = 16 - framenumber;
		}
		return framenumber;
	}
}
