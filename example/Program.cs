// The start: runs the game from its first scene, one command a line from standard input, a frame
// after each (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads commands until standard input ends. Each non-blank line is echoed with "&gt; " before it
/// runs, and frames follow it.
/// </summary>
static class Program {
	static void Main(string[] args) {
		// The optional second argument is WIDTHxHEIGHT, so "2048x1536" gives 2048 and 1536. The
		// argument must contain an x.
		string[] size = (args.Length > 1 ? args[1] : "1024x768").Split('x');
		Scenes.Start(args.Length > 0 ? args[0] : "Init", int.Parse(size[0]), int.Parse(size[1]));
		string line;
		while((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines are skipped with no echo and no frame.
			if(words.Length == 0) continue;
			Console.WriteLine("> " + line);
			// Every command except show advances one frame, unless frames sets the count. An
			// unknown command prints the help and still runs one frame.
			int frames = 1;
			switch(words[0]) {
				case "touch": Input.SetTouch(words.Length > 3 ? int.Parse(words[3]) : 0, float.Parse(words[1]), float.Parse(words[2])); break;
				case "lift": Input.Lift(words.Length > 1 ? int.Parse(words[1]) : 0); break;
				case "key": Input.SetAxis(words[1], float.Parse(words[2])); break;
				case "physics":
					// Every object with a WheelCollider gets the rpm, and every one with a
					// Rigidbody gets velocity SPEED along z, so "physics 500 30" affects all cars
					// at once.
					foreach(GameObject o in Engine.Objects) {
						if(o.GetComponent<WheelCollider>()) o.GetComponent<WheelCollider>().rpm = float.Parse(words[1]);
						if(o.GetComponent<Rigidbody>()) o.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, float.Parse(words[2]));
					}
					break;
				case "marker":
					// Any word except "found" counts as lost.
					foreach(GameObject o in Engine.Objects.Where(o => o.GetComponent<TrackableBehaviour>()))
						o.GetComponent<TrackableBehaviour>().OnTrackerUpdate(words[1] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
					break;
				case "frames": frames = int.Parse(words[1]); break;
				// Show only reads state, so it runs no frame.
				case "show": Show(words[1]); frames = 0; break;
				default: Console.WriteLine("commands: touch X Y [FINGER], lift [FINGER], key AXIS VALUE, physics RPM SPEED, marker found|lost, frames N, show NAME"); break;
			}
			for(int i = 0; i < frames; i++) Engine.RunFrame();
		}
	}

	// The object's position, the public state of its components, and what OnGUI drew last frame.
	static void Show(string name) {
		GameObject o = GameObject.Find(name);
		if(!o) {
			Console.WriteLine("no object " + name);
		} else {
			Console.WriteLine(name + " at " + o.transform.position + ", local " + o.transform.localPosition
				+ ", children [" + string.Join(" ", o.GetComponentsInChildren<Transform>().Where(t => t.parent == o.transform).Select(t => t.gameObject.name)) + "]");
			// Keeps only the components on this object itself, since GetComponentsInChildren also
			// returns those of descendants.
			foreach(Component c in o.GetComponentsInChildren<Component>().Where(c => c.gameObject == o && !(c is Transform))) {
				// Lists public instance fields and properties with their values, leaving out those
				// declared on UnityEngine.Object and Component. Other members map to null and are
				// dropped.
				var state = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
					.Where(m => m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(Component))
					.Select(m => m is FieldInfo f ? m.Name + "=" + Text(f.GetValue(c)) : m is PropertyInfo p ? m.Name + "=" + Text(p.GetValue(c)) : null)
					.Where(s => s != null).ToList();
				if(c is tk2dSprite sprite) state.Add("sprite=" + sprite.GetCurrentSpriteDef()?.name);
				Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", state));
			}
		}
		// Printed even when no object of that name exists.
		foreach(string label in GUI.drawn) Console.WriteLine("  GUI label " + label);
	}

	static string Text(object value) {
		// Arrays print as their items in brackets, and null prints as an empty string, because
		// null + "" gives "".
		return value is Array a ? "[" + string.Join(" ", a.Cast<object>()) + "]" : value + "";
	}
}
