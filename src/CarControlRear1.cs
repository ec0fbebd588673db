/*
 * Drives a rear-wheel car each frame. Engine RPM comes from the back wheels and the gear,
 * ShiftGears changes gear from the left back wheel's rpm, and engine sound follows throttle and
 * RPM. Drive torque goes to the back wheels while only the front wheels steer. Start must run
 * first to fetch the joystick and speedometer components. ResetCar returns the car to its static
 * start position and raises OnReset.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class CarControlRear1 : MonoBehaviour {

	public delegate void CarControlDelegate();
	public static event CarControlDelegate OnReset;
	
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider BackLeftWheel;
    public WheelCollider BackRightWheel;
    /// <summary>
    /// CurrentGear indexes this array and must stay within its length; lower indices hold higher
    /// ratios.
    /// </summary>
    public float[] GearRatio = {3.0f, 2.33f, 1.88f, 1.41f, 1.13f, 0.93f};
	
    public int  CurrentGear;
    private float EngineRPM;
    public float MaxCarSpeed = 250f;
    public float EngineTorque = 1000f;
    public float MaxEngineRPM = 8000f;
    public float MinEngineRPM = 800f;
    public float steerMultiplier = 40;
    public float multiplier = 2f;
	
	public Transform joystickObjectH;
	private MyJoystick joystickControlH;
	
	public Transform joystickObjectV;
	private MyJoystick joystickControlV;
	
	public bool EnabledJoystick = true;
	
	private float lastJoystickYAx;
	
	// Control Fade In/Out Time
	public float fadeTime = 4f;
	
	//Speedometer Control
	public Transform SpeedometerObject;
	private tk2dAnimatedSprite speedometerSprite;
	
	// Speedometer Text Label
	public Transform SpeedometerTextObject;
	private tk2dTextMesh SpeedometerTextSprite;
		
	// Car Audio
	public AudioClip idleAudio;
	public AudioClip engineAudio;
	
	static GameObject CarObject;
	static Vector3 startPosition;
	
	private enum Fade { In, Out };
	
	// Use this for initialization
	void Start () {
        CarObject = gameObject;
        startPosition = CarObject.transform.position;
        joystickControlH    = joystickObjectH.GetComponent<MyJoystick>();
		joystickControlV	= joystickObjectV.GetComponent<MyJoystick>();
		speedometerSprite	= SpeedometerObject.GetComponent<tk2dAnimatedSprite>();
        SpeedometerTextSprite   = SpeedometerTextObject.GetComponent<tk2dTextMesh>();
		
		speedometerSprite.Pause();
		speedometerSprite.SetFrame(0);
		
		// Sets the centre of mass explicitly, which stops Unity from recalculating it from the
		// colliders afterwards.
		rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, -1.5F, rigidbody.centerOfMass.z);
	}
	
	// Update is called once per frame
	void Update () 
    {
		rigidbody.drag = rigidbody.velocity.magnitude / MaxCarSpeed;
		// Example: back wheels at 900 and 1100 rpm in gear 2 give 1000 × 1.88 = 1880 engine RPM.
		EngineRPM = ((BackLeftWheel.rpm+BackRightWheel.rpm)/2) * GearRatio[CurrentGear];
		ShiftGears();
		
		if(Input.GetAxis("Vertical") > 0.2f || joystickControlV.axis > 0.2f){			
			audio.clip = engineAudio;
			audio.volume = 0.4f;	
		}else{
			audio.clip = idleAudio;
			audio.volume = 0.8f;
		}
		
		if(!audio.isPlaying){
			audio.Play();	
		}
		
		// 1880 of 8000 RPM gives a pitch of about 1.24; the cap of 3 would need more than 16000
		// RPM.
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;
		if ( audio.pitch > 3f ) {
			audio.pitch = 3f;
		}
		
		if(EnabledJoystick){
			if(lastJoystickYAx == 0 && joystickControlV.axis == 0){
				rigidbody.drag = 1;
			}
			
            // Torque goes to the back wheels here; with the defaults in gear 5 at full throttle it
            // is 1000 / 0.93 × 2 ≈ 2151.
            BackLeftWheel.motorTorque   = ((EngineTorque / GearRatio[CurrentGear]) * joystickControlV.axis) * multiplier;
			BackRightWheel.motorTorque  = ( (EngineTorque / GearRatio[CurrentGear]) * joystickControlV.axis ) * multiplier;
			
	        // Steering stays on the front wheels: an axis value of 0.5 gives 40 × 0.5 = 20
	        // degrees.
	        FrontLeftWheel.steerAngle  = steerMultiplier * joystickControlH.axis;
			FrontRightWheel.steerAngle = steerMultiplier * joystickControlH.axis;
			
			lastJoystickYAx = joystickControlV.axis;
		}else{
			if(lastJoystickYAx == 0 && Input.GetAxis("Vertical") == 0){
				rigidbody.drag = 1;
			}
			
            BackLeftWheel.motorTorque   = ((EngineTorque / GearRatio[CurrentGear]) * Input.GetAxis("Vertical")) * multiplier;
			BackRightWheel.motorTorque  = ( (EngineTorque / GearRatio[CurrentGear]) * Input.GetAxis("Vertical") ) * multiplier;

	        FrontLeftWheel.steerAngle  = steerMultiplier * Input.GetAxis("Horizontal");
			FrontRightWheel.steerAngle = steerMultiplier * Input.GetAxis("Horizontal");
			
			lastJoystickYAx = Input.GetAxis("Vertical");
		}
		
		UpdateSpeedometer();
	}
	
	// Update the Speedometer using a Sprite Sequence by changing frames
	void UpdateSpeedometer(){
		// Frames run from 1 to 8; 1880 of 8000 RPM gives 0.235 × 20 = 4.7, truncated to frame 4.
		int spriteFrame = (int)(Mathf.Abs(EngineRPM / MaxEngineRPM) * 20);
		if(spriteFrame > 8) spriteFrame = 8;
		if(spriteFrame < 1) spriteFrame = 1;
		
		speedometerSprite.SetFrame(spriteFrame);
		
		// Convert rigidbody velocity to the displayed speed value
		float kmVelocity = Mathf.Round(rigidbody.velocity.magnitude*4);
		
		SpeedometerTextSprite.text = kmVelocity.ToString();
		SpeedometerTextSprite.Commit();
	}
	
	void ResetCar(){
		Debug.Log("Reset car: "+ startPosition);
		CarObject.transform.position = startPosition;
		if(OnReset != null)
			OnReset();
	}
	
	void ShiftGears() {
		
		if ( EngineRPM >= MaxEngineRPM ) {
			int AppropriateGear = CurrentGear;
			
			for ( int i = 0; i < GearRatio.Length; i ++ ) {
				// Tests against the left back wheel; at 2500 rpm, ratio 3.0 already gives 7500,
				// below 8000, so gear 0 is chosen.
				if ( (BackLeftWheel.rpm * GearRatio[i]) < MaxEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		if ( EngineRPM <= MinEngineRPM ) {
			int AppropriateGear = CurrentGear;
			
			for ( int j = GearRatio.Length-1; j >= 0; j -- ) {
				// Counting down from the last index at 400 rpm, ratio 1.88 gives 752 and fails,
				// while 2.33 gives 932 and passes, so gear 1 is chosen.
				if ( (BackLeftWheel.rpm * GearRatio[j]) > MinEngineRPM ) {
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}	
	}
	
	IEnumerator FadeAudio(float timer, Fade fadeType) 
    {
		float start = fadeType == Fade.In ? 0.0f : 1.0f;
		float end = fadeType == Fade.In ? 1.0f : 0.0f;
		float i = 0.0f;
        // A timer of 4 makes step 0.25, so at one pass per frame the volume ramp lasts about 4
        // seconds.
        float step = 1.0f / timer;

        while (i <= 1.0f) {
			i += step * Time.deltaTime;
			// Lerp clamps i to 0..1, so the pass where i exceeds 1 lands exactly on the end
			// volume.
			audio.volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }
}
