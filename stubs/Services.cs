// Stand-in for the Unity engine's services that the scripts call: Debug, Time, Screen,
// PlayerPrefs (kept in memory), Resources (read from the Resources/ folder beside the game),
// audio, renderers and coroutine waits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Time {
		public static float deltaTime = 1f / 30;
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>
		/// A TextAsset from PATH.txt, any other type from PATH.json, filling its public fields.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object asset;
			if(systemTypeInstance == typeof(TextAsset)) {
				if(!File.Exists(file + ".txt")) return null;
				asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
			} else {
				if(!File.Exists(file + ".json")) return null;
				asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(file + ".json"), systemTypeInstance, new JsonSerializerOptions { IncludeFields = true });
			}
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class WaitForSeconds {
		public WaitForSeconds(float seconds) { }
	}

	public enum iPhoneMovieControlMode { CancelOnTouch }

	/// <summary>
	/// The device's movie player: the movie is logged and the call returns as if it had ended.
	/// </summary>
	public static class iPhoneUtils {
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode) {
			Debug.Log("Playing movie " + path + " (" + controlMode + ")");
		}
	}
}
