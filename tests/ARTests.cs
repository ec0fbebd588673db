/*
 * Drives the AR scene through touches, key axes, wheel rpm and body velocity, then checks sliders,
 * pads, cars, resets and the marker guard by their visible state. Each test gets a new instance:
 * the base constructor clears saved prefs, and this constructor builds the AR scene at 1024x768.
 * Every touch and lift runs one frame through Game's helpers.
 */
using UnityEngine;
using Xunit;

public class ARTests : Game {
	public ARTests() {
		Start("AR");
	}

	/// <summary>
	/// Sets every wheel of the named car to rpm and its body to forward speed without running a
	/// frame. The next Frames call lets the car script read them.
	/// </summary>
	static void Physics(string car, float rpm, float speed) {
		foreach(WheelCollider wheel in Find(car).GetComponentsInChildren<WheelCollider>()) wheel.rpm = rpm;
		Get<Rigidbody>(car).velocity = new Vector3(0, 0, speed);
	}

	// Both sliders pushed 100 pixels from their centre: H to the right, V up.
	static void HoldSliders() {
		Touch(260, 100);
		Touch(900, 250, 1);
	}

	static WheelCollider Wheel(string name) {
		return Get<WheelCollider>(name);
	}

	[Fact]
	public void SliderFollowsTheTouchAlongItsAxisAndRestsOnLift() {
		// Finger 0 at x 260 is 100 right of JoystickH's centre 160, which gives axis 100/114.5 ≈
		// 0.873. Finger 1 at y 50 is 100 below JoystickV's centre 150, which gives the negative
		// value.
		Touch(260, 100);
		Touch(900, 50, 1);
		Assert.Equal(100 / 114.5f, Get<MyJoystick>("JoystickH").axis, 4);
		Assert.Equal(-100 / 114.5f, Get<MyJoystick>("JoystickV").axis, 4);
		Assert.Equal(new Vector3(100, 0, 0), At("JoystickHHandle"));
		Assert.Equal("joystick_axisarea_on_ipad", SpriteName("JoystickHArea"));
		Assert.Equal(-1, Find("JoystickHArea").transform.localScale.y);
		Assert.Equal(-1, Find("JoystickVArea").transform.localScale.y);
		Lift();
		Assert.Equal(0, Get<MyJoystick>("JoystickH").axis);
		Assert.Equal(Vector3.zero, At("JoystickHHandle"));
		Assert.Equal("joystick_axisarea_off_ipad", SpriteName("JoystickHArea"));
	}

	[Theory]
	[InlineData(1024, 768, 300, 1)]
	[InlineData(2048, 1536, 260, 100 / 229f)]
	public void SliderClampsAtHalfItsReachForThePostfix(int width, int height, float x, float axis) {
		// At 1024x768, x 300 is 140 past the centre and the axis clamps to 1. At 2048x1536, a
		// 100-unit offset gives 100/229.
		Start("AR", width, height);
		Touch(x, 100);
		Assert.Equal(axis, Get<MyJoystick>("JoystickH").axis, 4);
	}

	[Fact]
	public void MouseJoystickShowsTheFrameOfTheDragAngle() {
		// The Joystick centre is (400,120), so this touch is 40 up and 40 right of it.
		Touch(440, 160);
		Assert.Equal(0, Get<tk2dAnimatedSprite>("JoystickArea").clipId);
		Touch(450, 170);
		Assert.Equal(2, Get<tk2dAnimatedSprite>("JoystickArea").currentFrame);
		Lift();
		Assert.Equal(1, Get<tk2dAnimatedSprite>("JoystickArea").clipId);
		Assert.Equal(Vector3.zero, At("JoystickHandle"));
	}

	[Fact]
	public void TouchJoystickShowsTheFrameAboveAndBelowTheHorizontal() {
		Touch(640, 160);
		Assert.Equal(0, Get<tk2dAnimatedSprite>("JoystickBarsArea").clipId);
		Assert.Equal(2, Get<tk2dAnimatedSprite>("JoystickBarsArea").currentFrame);
		Touch(560, 80);
		Assert.Equal(10, Get<tk2dAnimatedSprite>("JoystickBarsArea").currentFrame);
		Lift();
		Frames();
		Assert.Equal(1, Get<tk2dAnimatedSprite>("JoystickBarsArea").clipId);
	}

	[Fact]
	public void DoublePadShowsTheFrameOfTheHeldPad() {
		// PadH's centre is (150,400), so (200,450) puts HandleH at (50,50). Finger 1 on PadV must
		// leave it there.
		Touch(200, 450);
		tk2dAnimatedSprite areaH = Get<tk2dAnimatedSprite>("AreaClipH");
		Assert.Equal(0, areaH.clipId);
		Assert.Equal(2, areaH.currentFrame);
		Assert.Equal(new Vector3(50, 50, 0), At("HandleH"));
		Touch(830, 450, 1);
		Assert.Equal(0, Get<tk2dAnimatedSprite>("AreaClipV").clipId);
		Assert.Equal(8, Get<tk2dAnimatedSprite>("AreaClipV").currentFrame);
		Assert.Equal(new Vector3(50, 50, 0), At("HandleH"));
		// The fingers swap pads. Finger 0 now holds PadV 50 left of its centre (880,450), so
		// HandleV reads (-50,0).
		Touch(830, 450);
		Touch(200, 450, 1);
		Assert.Equal(new Vector3(-50, 0, 0), At("HandleV"));
		Touch(160, 100, 1);
		Assert.Equal(0, Get<tk2dAnimatedSprite>("AreaClipV").clipId);
		Lift();
		Lift(1);
		Frames();
		Assert.Equal(1, areaH.clipId);
		Assert.Equal(1, Get<tk2dAnimatedSprite>("AreaClipV").clipId);
	}

	[Fact]
	public void FrontCarDrivesBySlidersAndShowsItsSpeed() {
		HoldSliders();
		Physics("Car", 500, 30);
		Frames();
		// Both sliders held 100 out give this same axis. Speed 30 shows as "120" here, and speed
		// 10 as "40" in the rear car test.
		float axis = 100 / 114.5f;
		Assert.Equal(600 / 4.31f * axis * 2, Wheel("CarFrontLeftWheel").motorTorque, 3);
		Assert.Equal(40 * axis, Wheel("CarFrontRightWheel").steerAngle, 3);
		Assert.Equal("120", Get<tk2dTextMesh>("CarSpeedText").shownText);
		Assert.Equal(8, Get<tk2dAnimatedSprite>("CarSpeedometer").currentFrame);
		AudioSource audio = Get<AudioSource>("Car");
		Assert.Equal(("engine", 0.4f, 1 + 2155 / 4000f), (audio.clip.name, audio.volume, audio.pitch));
	}

	[Fact]
	public void RearCarDrivesBySlidersWithItsOwnNumbers() {
		HoldSliders();
		Physics("CarRear", 500, 10);
		Frames();
		float axis = 100 / 114.5f;
		Assert.Equal(1000 / 3f * axis, Wheel("CarRearFrontLeftWheel").motorTorque, 3);
		Assert.Equal(0, Wheel("CarRearBackLeftWheel").motorTorque);
		Assert.Equal(22 * axis, Wheel("CarRearFrontLeftWheel").steerAngle, 3);
		Assert.Equal("40", Get<tk2dTextMesh>("CarRearSpeedText").shownText);
		Assert.Equal(3, Get<tk2dAnimatedSprite>("CarRearSpeedometer").currentFrame);
	}

	[Fact]
	public void RearDrivenCarDrivesByKeysOnItsBackWheels() {
		Input.SetAxis("Vertical", 1);
		Input.SetAxis("Horizontal", -1);
		// CarRear1 ignores the sliders, so the key axes drive it, and only its back wheels get rpm
		// and torque.
		Wheel("CarRear1BackLeftWheel").rpm = Wheel("CarRear1BackRightWheel").rpm = 500;
		Frames();
		Assert.Equal(1000 / 3f * 2, Wheel("CarRear1BackLeftWheel").motorTorque, 3);
		Assert.Equal(0, Wheel("CarRear1FrontLeftWheel").motorTorque);
		Assert.Equal(-40, Wheel("CarRear1FrontRightWheel").steerAngle);
		Assert.Equal(3, Get<tk2dAnimatedSprite>("CarRear1Speedometer").currentFrame);
		Assert.Equal(1 + 1500 / 8000f, Get<AudioSource>("CarRear1").pitch, 4);
	}

	[Fact]
	public void GearsShiftUpAtMaxRpmDownAtMinAndStayAtRest() {
		CarControl car = Get<CarControl>("Car");
		// rpm 1000 shifts up to gear 1, rpm 0 keeps gear 1, and rpm 300 shifts down to gear 0.
		Physics("Car", 1000, 0);
		Frames();
		Assert.Equal(1, car.CurrentGear);
		Physics("Car", 0, 0);
		Frames();
		Assert.Equal(1, car.CurrentGear);
		Physics("Car", 300, 0);
		Frames();
		Assert.Equal(0, car.CurrentGear);
	}

	[Fact]
	public void DragIsOneOnlyAfterTwoIdleFramesAndPitchIsCapped() {
		// Only the V slider is held here, by finger 1 at 100 above its centre. At speed 125 the
		// pitch is capped at 2.
		Touch(900, 250, 1);
		Physics("Car", 2000, 125);
		Frames();
		Assert.Equal(2, Get<AudioSource>("Car").pitch);
		Assert.Equal(8, Get<tk2dAnimatedSprite>("CarSpeedometer").currentFrame);
		// Lift runs the first idle frame, leaving drag at 0.5. The Frames call after rpm 0 is the
		// second idle frame, and drag becomes 1.
		Lift(1);
		Assert.Equal(0.5f, Get<Rigidbody>("Car").drag);
		Physics("Car", 0, 125);
		Frames();
		Assert.Equal(1, Get<Rigidbody>("Car").drag);
		Assert.Equal(1, Get<tk2dAnimatedSprite>("CarSpeedometer").currentFrame);
	}

	[Fact]
	public void ResetReturnsTheCarAndConesAndRebuildsTheTrack() {
		Assert.Equal("Track(Clone)", Assert.Single(Find("TrackHolder").GetComponentsInChildren<Transform>(), t => t.parent == Find("TrackHolder").transform).gameObject.name);
		GameObject track = Find("Track(Clone)");
		Physics("CarRear", 0, 30);
		Get<Rigidbody>("Cone1").velocity = new Vector3(0, 0, 30);
		Frames(5);
		Get<Rigidbody>("CarRear").velocity = Get<Rigidbody>("Cone1").velocity = Vector3.zero;
		Assert.NotEqual(100, At("CarRear").z);
		// (180,720) is CarRear's reset button. After the tap the car and Cone1 are back at their
		// built positions, and the old track is destroyed, so it converts to false.
		Tap(180, 720);
		Assert.Equal(new Vector3(0, 0, 100), At("CarRear"));
		Assert.Equal(new Vector3(-50, 0, 150), At("Cone1"));
		Assert.False(track);
		Assert.Equal(Find("TrackHolder").transform, Find("Track(Clone)").transform.parent);
	}

	[Fact]
	public void MarkerGuardHidesWhileTheMarkerIsSeen() {
		TrackableBehaviour target = Get<TrackableBehaviour>("ImageTarget");
		target.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
		Assert.Equal(new Vector3(0, 0, -100), At("MarkerGuard"));
		target.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		Assert.Equal(new Vector3(512, 384, 10), At("MarkerGuard"));
		target.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		Assert.Equal(new Vector3(0, 0, -100), At("MarkerGuard"));
	}

	[Fact]
	public void ARObjectsLeftBehindNoLongerAnswerResetsOrTheMarker() {
		GameObject oldGuard = Find("MarkerGuard");
		Application.LoadLevel("AR");
		Frames(2);
		// After the reload, the tap and the marker update reach only the new scene: one track
		// clone exists, and the old guard keeps its built position.
		Tap(180, 720);
		Get<TrackableBehaviour>("ImageTarget").OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		Assert.Single(Engine.Objects, o => o.name == "Track(Clone)");
		Assert.Equal(new Vector3(512, 384, 10), oldGuard.transform.localPosition);
	}
}
