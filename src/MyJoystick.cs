/*
 * Drives a one-axis touch slider. Each frame every active touch is raycast from RayCamera, and a
 * touch hitting a collider whose GameObject name equals this object's name pins Handle to the hit
 * point along the chosen axis. The handle's local offset is scaled to -1..1 into localAxis and
 * copied to axis, and the area sprite is mirrored and switched to its ON image by sign. The
 * touching finger's id is stored, and when that finger ends or is cancelled the handle, axes and
 * OFF image are restored. Start relies on ResolutionHelper having set currentPostfix, since both
 * the reach and the sprite names depend on it.
 */
using UnityEngine;

public class MyJoystick : MonoBehaviour {
	
	public enum enOrientation{
		horizontal = 0,
		vertical
	}
	
	public Camera RayCamera;
	public enOrientation currentOrientation;
	
	public Transform Handle, AreaClip;
	private tk2dSprite areaSprite;
	public Vector2 localAxis;
	public float axis;
	
	private Vector3 handlePosition;
	private float axisMaximum = 0.3f;
	
	public int registeredFinger = -1;
	private bool held;
	public float maxAxisReach = 128f;
	
	public int spriteID_ON;
	public int spriteID_OFF;
	public string spriteON_namepref = "joystick_axisarea_on";
	public string spriteOFF_namepref = "joystick_axisarea_off";
	private int oldSpriteID = -1;
	
	// Use this for initialization
	void Start () {
		localAxis = Vector2.zero;

		// Reach per resolution class: ipad and iphone2x 229, ipad2x 458, iphone 115; normalizeAxis
		// uses half of it, so on ipad a local offset of 114.5 is full deflection.
		if (ResolutionHelper.currentPostfix == ResolutionHelper.enPostfix.ipad) maxAxisReach = 229f;
		if (ResolutionHelper.currentPostfix == ResolutionHelper.enPostfix.ipad2x) maxAxisReach = 229f * 2f;
		if (ResolutionHelper.currentPostfix == ResolutionHelper.enPostfix.iphone2x) maxAxisReach = 229f;
		if (ResolutionHelper.currentPostfix == ResolutionHelper.enPostfix.iphone) maxAxisReach = 115f;
		
		areaSprite = AreaClip.GetComponent<tk2dSprite>();
		// Ids are found by prefix, underscore and postfix, e.g. joystick_axisarea_on_ipad with the
		// default prefix on an ipad-sized screen.
		spriteID_ON = areaSprite.GetSpriteIdByName(spriteON_namepref + "_" + ResolutionHelper.currentPostfix);
		spriteID_OFF = areaSprite.GetSpriteIdByName(spriteOFF_namepref + "_" + ResolutionHelper.currentPostfix);
	}
	
	// Update is called once per frame
	
	void Update () {
		foreach(Touch touch in Input.touches){
			if((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled)){
				
			}else{
				Ray ray = RayCamera.ScreenPointToRay(touch.position);
				RaycastHit hit = new RaycastHit();
				
				// The ray reaches 1000 units and only the first collider hit is checked; matching
				// is by name, so any object sharing this name also drives the stick.
				if (Physics.Raycast(ray, out hit, 1000)){
					if (hit.collider.gameObject.name == this.gameObject.name) {
						held = true;
						registeredFinger = touch.fingerId;
						
						//apply limitations on handle
                        handlePosition = Handle.transform.position;
                        // Only the chosen axis follows the finger; the other keeps the handle's
                        // current world coordinate and z is forced to 0.
                        if (currentOrientation == enOrientation.horizontal) {
							handlePosition = new Vector3(hit.point.x,
						                                 Handle.transform.position.y,
						                                 0);
						}else{
							handlePosition = new Vector3(Handle.transform.position.x,
						                                 hit.point.y,
						                                 0);
						}
					
						Handle.position = handlePosition; 
						//end apply limitations
						localAxis = new Vector2(normalizeAxis(Handle.localPosition.x), normalizeAxis(Handle.localPosition.y));
						if (currentOrientation == enOrientation.horizontal) {
							axis = localAxis.x;
							// Exactly 0 changes neither scale nor sprite; a y scale of -1 mirrors
							// the area image, so horizontal positive and vertical negative share
							// the mirrored look.
							if (localAxis.x > 0f) {
								areaSprite.gameObject.transform.localScale = new Vector3(1f, -1f, 1f);
								SwapSprite(spriteID_ON);
							}
							if (localAxis.x < 0f) {
								areaSprite.gameObject.transform.localScale = Vector3.one;
								SwapSprite(spriteID_ON);
							}
						}
									
						if (currentOrientation == enOrientation.vertical) {
							axis = localAxis.y;
							if (localAxis.y > 0f) {
								areaSprite.gameObject.transform.localScale = Vector3.one;
								SwapSprite(spriteID_ON);
							}
							if (localAxis.y < 0f) {
								areaSprite.gameObject.transform.localScale = new Vector3(1f, -1f, 1f);
								SwapSprite(spriteID_ON);
							}	
						}
			
				
					}
				}
			}
			
			//if down handlle the problem
			if(((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled)) && touch.fingerId == registeredFinger){
				// Only the finger last registered on the pad releases it; other fingers ending
				// leave it held.
				areaSprite.gameObject.transform.localScale = Vector3.one;
				SwapSprite(spriteID_OFF);
				held = false;
				localAxis = Vector2.zero;
				axis = 0f;
				Handle.localPosition = Vector3.zero; 				
			}
		}
		// Assigns the id directly, bypassing SwapSprite's cache, so the OFF image is kept on every
		// frame while nothing holds the pad.
		if(!held) areaSprite.spriteId = spriteID_OFF;
	}
	
	private float normalizeAxis(float axpos){
		
		//limitate axis to its maximum
		float maxReach =  maxAxisReach/2;
		if(axpos > maxReach) axpos = maxReach;
		if(axpos < -maxReach) axpos = -maxReach;
		
		return axpos/maxReach;
	}
	
	private void SwapSprite(int newSpriteID)
    {
        // oldSpriteID starts at -1, so the first call always assigns; repeated calls with the same
        // id are skipped.
        if (newSpriteID != oldSpriteID)
        {
            areaSprite.spriteId = newSpriteID;
            oldSpriteID = newSpriteID;
        }
    }	
}
