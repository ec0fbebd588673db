// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform): plain objects in one scene list, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		internal virtual bool Alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.Alive; }

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			if(aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name; }

		/// <summary>
		/// Destroys at once, running OnDestroy on children first. Unity defers destruction until
		/// after the current frame's update.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if(go) {
				foreach(Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach(MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray()) Engine.Call(script, "OnDestroy");
				go.destroyed = true;
				go.transform.parent = null;
				Engine.objects.Remove(go);
			} else if(obj) {
				obj.destroyed = true;
				if(obj is Component c) c.gameObject.components.Remove(c);
			}
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Casts to GameObject, so any other Object fails here, while Unity's Instantiate
			// copies any Object.
			GameObject copy = Copy((GameObject)original);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original) {
			GameObject copy = new GameObject(original.name);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			foreach(Component c in original.components) {
				if(c is Transform) continue;
				Component clone = c.Clone(copy);
				copy.components.Add(clone);
				if(clone is MonoBehaviour script) Engine.Wake(script);
			}
			foreach(Transform child in original.transform.children) Copy(child.gameObject).transform.parent = copy.transform;
			return copy;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type) {
			foreach(RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
				if(GetComponent(required.type) == null) AddComponent(required.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if(c is MonoBehaviour script) Engine.Wake(script);
			return c;
		}

		Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>(components.OfType<T>());
			foreach(Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName) { Send(methodName, new object[0]); }

		public void SendMessage(string methodName, object value) { Send(methodName, new[] { value }); }

		void Send(string methodName, object[] args) {
			bool received = false;
			foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(script, methodName, args);
			if(!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool Alive { get { return !destroyed && gameObject; } }

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public override string ToString() { return gameObject.name + " (" + GetType().Name + ")"; }

		internal Component Clone(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			// Adds parent positions only, ignoring their rotation and scale, which Unity applies.
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
		}

		// The local position is kept when the parent changes.
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter keeps the world position instead.
			set {
				if((object)parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if((object)value != null) value.children.Add(this);
			}
		}
	}
}
