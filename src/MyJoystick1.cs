/*
 * Mouse-driven joystick: a left-button press that raycasts onto a collider named Joystick sets
 * held and plays clip 0, and while held OnDrag runs each frame, moving Handle to the hit point and
 * pausing the area animation on a frame picked from the handle's angle. Releasing the button plays
 * clip 1 and centres the handle.
 */
using UnityEngine;

public class MyJoystick1 : MonoBehaviour {
	
	public Camera RayCamera;
	
	public Transform Handle, AreaClip;
	private tk2dAnimatedSprite areaAnimation;
	public Vector2 localAxis;
	
	private float multiplier = 1f;
	private float axisMaximum = 0.3f;
	public float maxAxisReach = 128f;
	
	private bool held;

	// Use this for initialization
	void Awake () {
		localAxis = Vector2.zero;
		areaAnimation = AreaClip.GetComponent<tk2dAnimatedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
			if(Input.GetMouseButtonDown(0)) {
                OnDown();
			}
			// Checked after the press in the same frame, so a press and release together leave
			// held false before OnDrag is considered.
			if(Input.GetMouseButtonUp(0)) {
				held = false;
				areaAnimation.clipId = 1;
				areaAnimation.Play();
				localAxis = Vector2.zero;
				
				Handle.localPosition  = Vector3.zero; 				
			}
		
		if(held) {
			OnDrag();
		}
		
	}
	
	private void OnDrag () {
		Ray ray = RayCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
        // If the ray hits nothing the state is left as it is and held stays true; hitting a
        // different collider releases and recentres instead.
        if (Physics.Raycast(ray, out hit, 1000)) {
            if (hit.collider.gameObject.name == "Joystick") {
                Vector3 point = new Vector3(hit.point.x, hit.point.y, 0);
                Handle.position = point;
				
				held = true;
				
				localAxis = new Vector2(normalizeAxis(Handle.localPosition.x), normalizeAxis(Handle.localPosition.y));
				
				// Atan2 of y then x gives the handle direction, e.g. localAxis (0.5, 0.5) is 45
				// degrees.
				float angle = Mathf.Atan2(localAxis.y, localAxis.x) * Mathf.Rad2Deg; // returns -180 to 180
				int frameNumber = GetFrameBasedOnAngle(angle);
				areaAnimation.Pause();
				areaAnimation.SetFrame(frameNumber);
			}else{
				held = false;
				Handle.localPosition  = Vector3.zero;
				localAxis = Vector2.zero;
			}
		}		
	}
	
	/// <summary>
	/// Offsets above maxAxisReach are capped before dividing; with the default 128 an offset of 64
	/// gives 0.5 and 300 gives 1.
	/// </summary>
	private float normalizeAxis(float axpos){
		
		//limitate axis to its maximum
		if(axpos > maxAxisReach) axpos = maxAxisReach;
		
		return axpos/maxAxisReach;
	}
	
	/// <summary>
	/// Splits the upper half circle into nine bands about 22.5 degrees wide (frames 0 to 8) and
	/// mirrors the lower half as 16 minus that frame: 45 gives 2, -45 gives 14, 180 and -180 both
	/// give 8, and exactly 0 gives 0.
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
		
	private void OnDown() {
        Debug.Log("down");
		
		Ray ray = RayCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, 1000)) {
            Debug.Log("xxx>" + hit.collider.gameObject.name);

            if (hit.collider.gameObject.name == "Joystick") {
				held = true;
				
				areaAnimation.clipId = 0;
				areaAnimation.Play();				
			}
		}		
	}
}
