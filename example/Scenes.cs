// The engine's part: builds each scene of the game by the name that Application.LoadLevel gives,
// placing the scripts of src/ on named objects with their fields set, as the saved scenes do.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Scene builders share the camera and sprite collection that Begin sets. A builder that places
/// sprites, buttons or pads must call Begin first, or Sprite and Button read the previous scene's
/// values, or null on the first scene.
/// </summary>
public static class Scenes {
	static Camera camera;
	static tk2dSpriteCollectionData collection;

	/// <summary>
	/// Sets the screen, builds the first scene and runs its frame.
	/// </summary>
	public static void Start(string firstScene, int width, int height) {
		Screen.width = width;
		Screen.height = height;
		// Each builder is registered in Engine.Levels inside a wrapper that logs "[scene NAME]"
		// before building, so a level lookup by name finds every scene listed below.
		foreach(string name in builders.Keys) {
			string level = name;
			Engine.Levels[level] = () => {
				Debug.Log("[scene " + level + "]");
				builders[level]();
			};
		}
		// An unknown first scene only logs an error, and the frame below still runs.
		if(Engine.Levels.ContainsKey(firstScene)) Engine.Levels[firstScene](); else Debug.LogError("No scene named " + firstScene);
		Engine.RunFrame();
	}

	/// <summary>
	/// Maps each scene name to its builder. Several scenes are a single object holding one script,
	/// named as that script is looked up: "Welcome" builds TouchToCont and "video" builds
	/// VideoControll.
	/// </summary>
	static Dictionary<string, Action> builders = new Dictionary<string, Action> {
		{ "Init", () => Obj("Init").AddComponent<Init>() },
		{ "Welcome", () => Obj("TouchToCont").AddComponent<TouchToCont>() },
		{ "EmptyLoadWelcome", () => Obj("EmptyLoadWelcome").AddComponent<EmptyLoadWelcome>() },
		{ "EmptyLoadAR", () => Obj("EmptyLoadAR").AddComponent<EmptyLoadAR>() },
		{ "EmptyLoadVideo", () => Obj("EmptyLoadVideo").AddComponent<EmptyLoadVideo>() },
		{ "video", () => Obj("VideoControll").AddComponent<VideoControll>() },
		{ "base_gui_setup", Menu },
		{ "AR", AR },
	};

	static void Menu() {
		Begin();
		// The tk2d camera zooms by the override that matches the screen.
		foreach(tk2dCameraResolutionOverride zoom in new[] {
				new tk2dCameraResolutionOverride { width = 1024, height = 768, scale = 1 },
				new tk2dCameraResolutionOverride { width = 2048, height = 1536, scale = 2 } })
			if(zoom.Match(Screen.width, Screen.height)) Debug.Log("Camera zoom " + zoom.scale + " for " + zoom.width + "x" + zoom.height);
		GameObject helper = Obj("TranslateHelper");
		helper.AddComponent<TranslateConfig>();
		GameObject gui = Obj("GUI");
		GUIScripts scripts = gui.AddComponent<GUIScripts>();
		// GUIScripts gets the "about" text asset, the translation helper and a fresh style. The
		// menu buttons below send their messages to this GUI object.
		scripts.asset = (TextAsset)Resources.Load("about", typeof(TextAsset));
		scripts.TranslateHelperObj = helper;
		scripts.style = new GUIStyle();
		Sprite<tk2dSprite>(Obj("BG", 512, 384, 20), "bg");

		// Panels wait behind the camera until a menu button brings them forward.
		Sprite<tk2dSprite>(Obj("GetMarkerScreenAnchor", 512, 384, -130), "bg");
		Obj("MarkerAnchor", 512, 384, -130);
		Obj("AboutAnchor", 512, 384, -130);
		// The cross and download buttons are children of their anchors, so their x and y are local
		// to those anchors and they move with them.
		Button("CrossButton", Obj("CrossAnchor", 0, 0, -130), 960, 600, gui, "GoBackToWelcome");
		Button("DownloadButton", Obj("DownloadBtnAnchor", 0, 0, -130), 512, 200, gui, "CallDownloadRequest");
		Button("GOButton", null, 512, 400, gui, "GoToAgumentedReality", -1);
		Button("GetTarget", null, 512, 300, gui, "GoToGetMarker", -1);
		Button("BackButtonSprite", null, 512, 200, gui, "GoToAbout", -1);

		GameObject language = Obj("LanguageAnchor", 900, 0, 0);
		tk2dCameraAnchor anchor = language.AddComponent<tk2dCameraAnchor>();
		// The same (900, 0) offset is given for every device variant of the anchor.
		anchor.offset = anchor.offsetIphone = anchor.offsetIphone2x = anchor.offsetIpad = anchor.offsetIpad2x = new Vector2(900, 0);
		language.AddComponent<HideLanguageSettings>();
		Button("LanguageButton", language, 0, 720, gui, "OpenCloseLanguage");
		// The two flag buttons sit inside the language anchor, 120 and 240 units to the left of
		// the language button.
		LanguageButton(Button("ArabicButton", language, -120, 720, gui, "LanguageToArabic"), "ARB", "lang_arb");
		LanguageButton(Button("EnglishButton", language, -240, 720, gui, "LanguageToEnglish"), "EN", "lang_en");

		GameObject logos = Obj("Logos", 512, 600, 0);
		logos.AddComponent<tk2dSpriteResize>();
		Sprite<tk2dSprite>(Obj("Logo", 0, 0, 0, logos), "logo_iphone");
		Sprite<tk2dSprite>(Obj("Title", 0, -60, 0, logos), "title_iphone").gameObject.AddComponent<TranslateSprite>();

		// The toggle is built as a button with no target and an empty message. Its UIToggleButton
		// sends "DarkBackground" to the GUI instead, and it uses "button_down" for both ON
		// sprites.
		GameObject toggle = Button("DimToggle", null, 100, 100, null, "");
		Sprite<tk2dSprite>(toggle, "button_up");
		UIToggleButton toggleButton = toggle.AddComponent<UIToggleButton>();
		toggleButton.targetObject = gui;
		toggleButton.messageName = "DarkBackground";
		toggleButton.buttonUpSpriteON = toggleButton.buttonPressedSpriteON = "button_down";
	}

	static void LanguageButton(GameObject button, string language, string sprite) {
		// The flag is a child sprite of the button. For the prefix "lang_en" it starts as
		// "lang_en_off_iphone", and SetLanguageButton gets "lang_en_on" and "lang_en_off" for
		// language "EN".
		SetLanguageButton flag = Sprite<tk2dSprite>(Obj(button.name + "Flag", 0, 0, 0, button), sprite + "_off_iphone").gameObject.AddComponent<SetLanguageButton>();
		flag.activateOnLanguage = language;
		flag.activatedSpriteName = sprite + "_on";
		flag.deActivatedSpriteName = sprite + "_off";
	}

	static void AR() {
		Begin();
		GameObject gui = Obj("GUI");
		gui.AddComponent<GUIScripts>().style = new GUIStyle();
		Button("MenuButton", null, 960, 720, gui, "GoToMainMenu");
		GameObject target = Obj("ImageTarget");
		// The image target carries the trackable and its event handler. The "marker" command calls
		// OnTrackerUpdate on this object.
		target.AddComponent<TrackableBehaviour>();
		target.AddComponent<DefaultTrackableEventHandler>();
		Obj("MarkerGuard", 512, 384, 10).AddComponent<MarkerGuard>();

		// There are two one-axis sliders: a horizontal one at (160,100) with a 300x60 collider,
		// and a vertical one at (900,150) with 60x300. Only the vertical one needs its orientation
		// set.
		MyJoystick sliderH = Pad<MyJoystick, tk2dSprite>("JoystickH", 160, 100, 300, 60);
		MyJoystick sliderV = Pad<MyJoystick, tk2dSprite>("JoystickV", 900, 150, 60, 300);
		sliderV.currentOrientation = MyJoystick.enOrientation.vertical;
		Pad<MyJoystick1, tk2dAnimatedSprite>("Joystick", 400, 120, 160, 160);
		Pad<MyJoystickBars, tk2dAnimatedSprite>("JoystickBars", 600, 120, 160, 160);
		// The double pad's fields are typed, so they are assigned directly. Each pad's handle and
		// area clip are children placed at the pad's centre.
		MyJoystickDoubleHandle pads = Obj("DoublePad").AddComponent<MyJoystickDoubleHandle>();
		pads.RayCamera = camera;
		pads.JoystickH = Box(Obj("PadH", 150, 400, 0), 160, 160);
		pads.HandleH = Obj("HandleH", 0, 0, 0, pads.JoystickH).transform;
		pads.AreaClipH = Sprite<tk2dAnimatedSprite>(Obj("AreaClipH", 0, 0, 0, pads.JoystickH), "joystick_area").transform;
		pads.JoystickV = Box(Obj("PadV", 880, 450, 0), 160, 160);
		pads.HandleV = Obj("HandleV", 0, 0, 0, pads.JoystickV).transform;
		pads.AreaClipV = Sprite<tk2dAnimatedSprite>(Obj("AreaClipV", 0, 0, 0, pads.JoystickV), "joystick_area").transform;

		// Cars stand at x -100, 0 and 100, all at z 100. The second number places each car's
		// speedometer, speed text and reset button along x. CarRear1 has its joystick turned off,
		// so only key axes drive it.
		Car<CarControl>("Car", -100, 60, false, sliderH, sliderV);
		Car<CarControlRear>("CarRear", 0, 180, true, sliderH, sliderV);
		Car<CarControlRear1>("CarRear1", 100, 300, true, sliderH, sliderV).EnabledJoystick = false;
		foreach(GameObject cone in new[] { Obj("Cone1", -50, 0, 150), Obj("Cone2", 50, 0, 150) }) {
			cone.AddComponent<Rigidbody>();
			cone.AddComponent<ConeControll>();
		}
		TrackHandler track = Obj("TrackHandler").AddComponent<TrackHandler>();
		// The track prefab is made from a plain object named Track, and its clones are placed
		// under TrackHolder at z 100.
		track.trackPrefab = Engine.MakePrefab(new GameObject("Track"));
		track.parentObject = Obj("TrackHolder", 0, 0, 100);
	}

	/// <summary>
	/// Builds a body at (x, 0, 100) and fills the script's fields by name, so T must declare public
	/// fields with exactly these names. With rear set it makes four wheel objects, otherwise only
	/// the front two. Each wheel is a child named after the car, as in "CarRearBackLeftWheel".
	/// </summary>
	static T Car<T>(string name, float x, float resetX, bool rear, MyJoystick sliderH, MyJoystick sliderV) where T : MonoBehaviour, new() {
		GameObject body = Obj(name, x, 0, 100);
		body.AddComponent<AudioSource>();
		T car = body.AddComponent<T>();
		foreach(string wheel in rear ? new[] { "FrontLeftWheel", "FrontRightWheel", "BackLeftWheel", "BackRightWheel" } : new[] { "FrontLeftWheel", "FrontRightWheel" })
			Set(car, wheel, Obj(name + wheel, 0, 0, 0, body).AddComponent<WheelCollider>());
		// Every car reads the same two slider transforms, so one touch moves the axes of every car
		// that uses its joystick.
		Set(car, "joystickObjectH", sliderH.transform);
		Set(car, "joystickObjectV", sliderV.transform);
		Set(car, "SpeedometerObject", Sprite<tk2dAnimatedSprite>(Obj(name + "Speedometer", resetX, 650, 0), "speedometer").transform);
		Set(car, "SpeedometerTextObject", Obj(name + "SpeedText", resetX, 620, 0).AddComponent<tk2dTextMesh>().transform);
		Set(car, "idleAudio", new AudioClip { name = "idle" });
		Set(car, "engineAudio", new AudioClip { name = "engine" });
		// The reset button sends ResetCar to the body. For CarRear, resetX 180 puts the button at
		// (180,720).
		Button("Reset" + name, null, resetX, 720, body, "ResetCar");
		return car;
	}

	// A joystick object with its collider, handle and area sprite, as the joystick scripts read them.
	static T Pad<T, TSprite>(string name, float x, float y, float width, float height) where T : MonoBehaviour, new() where TSprite : tk2dSprite, new() {
		GameObject pad = Box(Obj(name, x, y, 0), width, height);
		T script = pad.AddComponent<T>();
		Set(script, "RayCamera", camera);
		Set(script, "Handle", Obj(name + "Handle", 0, 0, 0, pad).transform);
		// This is an exact type check. Plain sprites (the sliders) get the axis area sprite, and
		// animated ones get "joystick_area".
		Set(script, "AreaClip", Sprite<TSprite>(Obj(name + "Area", 0, 0, 0, pad), typeof(TSprite) == typeof(tk2dSprite) ? "joystick_axisarea_off_iphone" : "joystick_area").transform);
		return script;
	}

	// Sets a serialized field by name, as the engine does when a scene loads.
	static void Set(object script, string field, object value) {
		// GetField returns null for a name that the script does not declare as a public instance
		// field, and SetValue then throws, so a wrong name fails while the scene is built.
		script.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance).SetValue(script, value);
	}

	static void Begin() {
		// Runs again for every scene. It loads the English collection and places the camera at z
		// -20.
		collection = (tk2dSpriteCollectionData)Resources.Load("Collections/EN/gui_en_data", typeof(tk2dSpriteCollectionData));
		camera = Obj("Camera", 0, 0, -20).AddComponent<Camera>();
		Obj("ResolutionHelper").AddComponent<ResolutionHelper>();
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are local to the parent. Without a
	/// parent they are the world position.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		GameObject o = new GameObject(name);
		if(parent) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static GameObject Box(GameObject o, float width, float height) {
		// The collider's depth is always 1.
		o.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
		return o;
	}

	static T Sprite<T>(GameObject o, string spriteName) where T : tk2dSprite, new() {
		T sprite = o.AddComponent<T>();
		sprite.collection = collection;
		// Looks the name up in the collection that Begin loaded.
		sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
		return sprite;
	}

	/// <summary>
	/// Every button gets a 100x50 collider and the scene camera. It carries the target and message
	/// to send, and z defaults to 0.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, GameObject target, string message, float z = 0) {
		GameObject o = Box(Obj(name, x, y, z, parent), 100, 50);
		tk2dButton button = o.AddComponent<tk2dButton>();
		button.viewCamera = camera;
		button.targetObject = target;
		button.messageName = message;
		return o;
	}
}
