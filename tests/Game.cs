/*
 * Base for the tests: each test builds a scene afresh through the example's Scenes.Start and
 * drives it with touch, lift and frame helpers like the command-line program. Engine, Input and
 * PlayerPrefs are static and shared, so parallel runs are turned off, and Start clears the engine
 * and input before building.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game from a scene of the example, as the start command does; each test starts with
// nothing saved.
public abstract class Game {
	protected Game() {
		PlayerPrefs.DeleteAll();
	}

	protected static void Start(string scene, int width = 1024, int height = 768) {
		Engine.Clear();
		Input.Reset();
		Scenes.Start(scene, width, height);
	}

	protected static void Frames(int count = 1) {
		for(int i = 0; i < count; i++) Engine.RunFrame();
	}

	/// <summary>
	/// Each touch runs one frame so the scripts see it at once. Tap therefore spans two frames, one
	/// for the touch and one for the lift.
	/// </summary>
	protected static void Touch(float x, float y, int finger = 0) {
		Input.SetTouch(finger, x, y);
		Engine.RunFrame();
	}

	protected static void Lift(int finger = 0) {
		Input.Lift(finger);
		Engine.RunFrame();
	}

	protected static void Tap(float x, float y) {
		Touch(x, y);
		Lift();
	}

	protected static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	/// <summary>
	/// A missing object makes this throw NullReferenceException, which fails the test.
	/// </summary>
	protected static T Get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static Vector3 At(string name) {
		return GameObject.Find(name).transform.localPosition;
	}

	protected static string SpriteName(string name) {
		return Get<tk2dSprite>(name).GetCurrentSpriteDef().name;
	}

	// What the engine logged while the action ran.
	protected static string Logged(Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		// Output is restored in finally, so an action that throws does not leave the console
		// redirected.
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
