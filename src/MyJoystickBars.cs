/*
 * Touch-driven angle joystick: every active touch is raycast, and one hitting a collider named
 * like this object moves Handle to the hit point, records its finger and shows the direction frame
 * of clip 0. When that finger ends or is cancelled the handle and localAxis reset, and while
 * nothing holds the pad clip 1 plays.
 */
using UnityEngine;

public class MyJoystickBars : MonoBehaviour {
	
	public Camera RayCamera;
	
	public Transform Handle, AreaClip;
	private tk2dAnimatedSprite areaAnimation;
	public Vector2 localAxis;
	
	private float multiplier = 1f;
	private float axisMaximum = 0.3f;
	
	public int registeredFinger = -1;
	private bool held;
	public float maxAxisReach = 128f;

	// Use this for initialization
	void Awake () {
		localAxis = Vector2.zero;
		areaAnimation = AreaClip.GetComponent<tk2dAnimatedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		foreach(Touch touch in Input.touches){
			if((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled)){
				
			}else{
				Ray ray = RayCamera.ScreenPointToRay(touch.position);
				RaycastHit hit = new RaycastHit();
				if (Physics.Raycast(ray, out hit, 1000)){
					if (hit.collider.gameObject.name == this.gameObject.name) {

						held = true;
						registeredFinger = touch.fingerId;
						
						Vector3 point = new Vector3(hit.point.x, hit.point.y, 0);
						Handle.position = point;
						localAxis = new Vector2(normalizeAxis(Handle.localPosition.x), normalizeAxis(Handle.localPosition.y));
						
						float angle = Mathf.Atan2(localAxis.y, localAxis.x) * Mathf.Rad2Deg; // returns -180 to 180
						int frameNumber = GetFrameBasedOnAngle(angle);
						// Clip 0 is restarted only when another clip is current, so a held touch
						// does not rewind it every frame.
						if(areaAnimation.clipId != 0) {
							areaAnimation.clipId = 0;
							areaAnimation.Play();
						}
						// Resume, SetFrame and Pause in turn show the angle's frame and keep the
						// animation from advancing past it.
						areaAnimation.Resume();
						areaAnimation.SetFrame(frameNumber);
						areaAnimation.Pause();
					
				
					}
				}
			}
			
			//if down handlle the problem
			if(((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled)) && touch.fingerId == registeredFinger){
				// Only the finger last registered on the pad releases it; other fingers ending
				// leave it held.
				held = false;
				localAxis = Vector2.zero;
				
				Handle.localPosition  = Vector3.zero; 				
			}
		}
		// The clipId check plays clip 1 once per release instead of restarting it each frame.
		if(!held && areaAnimation.clipId != 1) {
			areaAnimation.clipId = 1;
			areaAnimation.Play();
		}
	}
	
	private float normalizeAxis(float axpos){
		
		//limitate axis to its maximum
		if(axpos > maxAxisReach) axpos = maxAxisReach;
		
		return axpos/maxAxisReach;
	}
	
	/// <summary>
	/// Frames 0 to 8 cover the upper half circle in about 22.5 degree bands, and the lower half
	/// uses 16 minus the band, so 100 degrees gives 4 and -100 gives 12.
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
