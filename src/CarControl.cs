/*
 * Drives a front-wheel car each frame from keyboard axes or two on-screen joysticks. Update
 * derives engine RPM from the front wheels and the gear, lets ShiftGears change gear, and sets the
 * engine sound, drag, drive torque and steering. UpdateSpeedometer then displays the result. Start
 * must run first, because it fetches the joystick and speedometer components that Update reads.
 * ResetCar moves the car back to its static start position and raises OnReset.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarControl : MonoBehaviour {
	
	public delegate void CarControlDelegate();
	public static event CarControlDelegate OnReset;
	
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	/// <summary>
	/// Index 0 holds the highest ratio, and CurrentGear indexes this array, so CurrentGear has to
	/// stay within its length.
	/// </summary>
	public float[] GearRatio = {4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f};
	
	public int 	CurrentGear;
	private float EngineRPM;	
	public float MaxCarSpeed = 250f;
	public float EngineTorque = 600f;
	public float MaxEngineRPM = 4000f;
	public float MinEngineRPM = 1000f;
	public float steerMultiplier = 40;
	public float multiplier = 2f;
	
	public Transform joystickObjectH;
	private MyJoystick joystickControlH;
	
	public Transform joystickObjectV;
	private MyJoystick joystickControlV;
	
	public bool EnabledJoystick = true;
	
	private float lastJoystickYAx;
	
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
	
	void Start () {
		CarObject = gameObject;
		startPosition = CarObject.transform.position;
        joystickControlH    = joystickObjectH.GetComponent<MyJoystick>();
		joystickControlV	= joystickObjectV.GetComponent<MyJoystick>();
		speedometerSprite	= SpeedometerObject.GetComponent<tk2dAnimatedSprite>();
        SpeedometerTextSprite   = SpeedometerTextObject.GetComponent<tk2dTextMesh>();
		
		speedometerSprite.Pause();
		speedometerSprite.SetFrame(0);
		
		rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, -1.5F, rigidbody.centerOfMass.z);
	}
	
	void Update () {
		rigidbody.drag = rigidbody.velocity.magnitude / MaxCarSpeed;
		// Example: front wheels at 500 and 520 rpm in gear 0 give 510 × 4.31 ≈ 2198 engine RPM.
		EngineRPM = ((FrontLeftWheel.rpm+FrontRightWheel.rpm)/2) * GearRatio[CurrentGear];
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
		
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;
        if (audio.pitch > 2f) {
			audio.pitch = 2f;
		}
				
		if(EnabledJoystick){
			// Drag 1 applies only when throttle was zero on the previous frame and is still zero,
			// so it replaces the speed-based value while coasting.
			if(lastJoystickYAx == 0 && joystickControlV.axis == 0){
				rigidbody.drag = 1;
			}
			
			// With the defaults in gear 0 at full throttle, torque is 600 / 4.31 × 1 × 2 ≈ 278.
			FrontLeftWheel.motorTorque  = ( (EngineTorque / GearRatio[CurrentGear]) * joystickControlV.axis ) * multiplier;
			FrontRightWheel.motorTorque = ( (EngineTorque / GearRatio[CurrentGear]) * joystickControlV.axis ) * multiplier;
			
	        FrontLeftWheel.steerAngle  = steerMultiplier * joystickControlH.axis;
			FrontRightWheel.steerAngle = steerMultiplier * joystickControlH.axis;
			
			lastJoystickYAx = joystickControlV.axis;
		}else{
			if(lastJoystickYAx == 0 && Input.GetAxis("Vertical") == 0){
				rigidbody.drag = 1;
			}
			
			FrontLeftWheel.motorTorque  = ( (EngineTorque / GearRatio[CurrentGear]) * Input.GetAxis("Vertical") ) * multiplier;
			FrontRightWheel.motorTorque = ( (EngineTorque / GearRatio[CurrentGear]) * Input.GetAxis("Vertical") ) * multiplier;
			
	        FrontLeftWheel.steerAngle  = steerMultiplier * Input.GetAxis("Horizontal");
			FrontRightWheel.steerAngle = steerMultiplier * Input.GetAxis("Horizontal");
			
			lastJoystickYAx = Input.GetAxis("Vertical");
		}
		
		UpdateSpeedometer();
	}
	
	// Update the Speedometer using a Sprite Sequence by changing frames
	void UpdateSpeedometer(){
		// Every ratio of 0.4 or above shows frame 8; at 1000 of 4000 RPM, 0.25 × 20 gives frame 5.
		int spriteFrame = (int)(Mathf.Abs(EngineRPM / MaxEngineRPM) * 20);
		if(spriteFrame > 8) spriteFrame = 8;
		if(spriteFrame < 1) spriteFrame = 1;
		
		speedometerSprite.SetFrame(spriteFrame);
		
		// Convert rigidbody velocity to the displayed speed value
		float kmVelocity = Mathf.Round(rigidbody.velocity.magnitude*4);
		
		// Example: 12.3 units/s × 4 = 49.2, which is rounded and shown as 49.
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
		
		// Picks the lowest index whose ratio times the left front wheel's rpm falls below
		// MaxEngineRPM. At 1000 rpm, 4310 fails and 2710 passes, so gear 1 is chosen.
		if ( EngineRPM >= MaxEngineRPM ) {
			int AppropriateGear = CurrentGear;
			
			for ( int i = 0; i < GearRatio.Length; i ++ ) {
				if ( (FrontLeftWheel.rpm * GearRatio[i]) < MaxEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		// Searches from the last index for the first ratio that keeps left front rpm × ratio above
		// MinEngineRPM. In reverse the products are negative, so the gear stays as it is.
		if ( EngineRPM <= MinEngineRPM ) {
			int AppropriateGear = CurrentGear;
			
			for ( int j = GearRatio.Length-1; j >= 0; j -- ) {
				if ( (FrontLeftWheel.rpm * GearRatio[j]) > MinEngineRPM ) {
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}	
	}
}
