// Stand-in for the Unity engine's player loop and Application: the host builds scenes, then runs
// frames here; the scripts' messages are called by name, as the engine calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static string pendingLevel;

		/// <summary>
		/// The scenes of the build: each name with what builds its objects.
		/// </summary>
		public static Dictionary<string, Action> Levels = new Dictionary<string, Action>();

		public static GameObject[] Objects { get { return objects.ToArray(); } }

		/// <summary>
		/// Takes an object and its children out of the scene, to be copied by Instantiate.
		/// </summary>
		public static GameObject MakePrefab(GameObject prefab) {
			objects.Remove(prefab);
			foreach(Transform child in prefab.transform.children) MakePrefab(child.gameObject);
			return prefab;
		}

		internal static void Wake(MonoBehaviour script) {
			script.awoken = script.started = false;
			scripts.Add(script);
		}

		static MonoBehaviour[] Live() {
			scripts.RemoveAll(s => !s);
			return scripts.Where(s => objects.Contains(s.gameObject)).ToArray();
		}

		internal static bool Call(MonoBehaviour script, string methodName, params object[] args) {
			object result;
			return Call(script, methodName, args, out result);
		}

		static bool Call(MonoBehaviour script, string methodName, object[] args, out object result) {
			result = null;
			MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if(method == null) return false;
			try {
				result = method.Invoke(script, args);
			} catch(Exception e) {
				Debug.LogError(e.GetBaseException());
			}
			return true;
		}

		/// <summary>
		/// One frame: Awake for new scripts, Start before their first Update, the bodies' motion,
		/// Update, coroutines, OnGUI, then the level that Application.LoadLevel asked for.
		/// </summary>
		public static void RunFrame() {
			foreach(MonoBehaviour script in Live())
				if(!script.awoken && script) {
					script.awoken = true;
					Call(script, "Awake");
				}
			int running = coroutines.Count;
			foreach(MonoBehaviour script in Live())
				if(!script.started && script) {
					script.started = true;
					object result;
					Call(script, "Start", new object[0], out result);
					if(result is IEnumerator routine) Resume(new KeyValuePair<MonoBehaviour, IEnumerator>(script, routine));
				}
			// Bodies move at the velocity the host gives; nothing else is simulated.
			foreach(Rigidbody body in objects.SelectMany(o => o.components.OfType<Rigidbody>()).ToArray())
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			foreach(MonoBehaviour script in Live())
				if(script.started && script) Call(script, "Update");
			foreach(var routine in coroutines.Take(running).ToArray()) {
				coroutines.Remove(routine);
				Resume(routine);
			}
			GUI.drawn.Clear();
			foreach(MonoBehaviour script in Live())
				if(script.started && script && Call(script, "OnGUI")) GUI.EndView(script);
			Input.EndFrame();
			if(pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				if(Levels.ContainsKey(level)) {
					Clear();
					Levels[level]();
				} else {
					Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				}
			}
		}

		static void Resume(KeyValuePair<MonoBehaviour, IEnumerator> routine) {
			try {
				if(routine.Key && routine.Value.MoveNext()) coroutines.Add(routine);
			} catch(Exception e) {
				Debug.LogError(e.GetBaseException());
			}
		}

		/// <summary>
		/// Destroys every object of the scene, as leaving a level does.
		/// </summary>
		public static void Clear() {
			pendingLevel = null;
			coroutines.Clear();
			foreach(GameObject o in objects.ToArray())
				if((object)o.transform.parent == null) Object.Destroy(o);
			objects.Clear();
		}
	}

	public static class Application {
		/// <summary>
		/// The level loads at the end of the frame; the current one stays when there is none of
		/// that name.
		/// </summary>
		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}
	}
}
