using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game from a scene of the example, as the start command does, and plays it.
static class Game {
	public static void Start(string scene, int width = 1024, int height = 768) {
		Engine.Clear();
		Input.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Start(scene, width, height);
	}

	public static void Frames(int count = 1) {
		for(int i = 0; i < count; i++) Engine.RunFrame();
	}

	public static void Touch(float x, float y, int finger = 0) {
		Input.SetTouch(finger, x, y);
		Engine.RunFrame();
	}

	public static void Lift(int finger = 0) {
		Input.Lift(finger);
		Engine.RunFrame();
	}

	public static void Tap(float x, float y) {
		Touch(x, y);
		Lift();
	}

	public static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	public static T Get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
}
