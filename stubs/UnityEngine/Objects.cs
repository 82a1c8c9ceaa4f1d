// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
// Lifetimes, activation and messages follow Unity 4; Host runs the frames that call them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World, Self }

	public class Object {
		string title;
		/// <summary>A component's name is its game object's.</summary>
		public string name {
			get { Component c = this as Component; return c != null ? c.gameObject.name : title; }
			set { title = value; }
		}
		[NonSerialized] internal bool destroyed;

		/// <summary>False for null and for an object that has been destroyed, as in Unity.</summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>Copies a game object (or the one holding a component) with its children into the running scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			GameObject copy = Host.Copy(source, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Awaken(copy);
			return (Object)map[original];
		}
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		/// <summary>Destroys at the end of this frame, or after that many seconds of game time.</summary>
		public static void Destroy(Object obj, float seconds) { Host.Destroy(obj, seconds); }

		/// <summary>The active objects of the running scene that are of that type.</summary>
		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (GameObject g in Host.scene)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool inScene;

		/// <summary>A new object in the running scene, holding a Transform.</summary>
		public GameObject(string name) {
			this.name = name;
			Attach(new Transform());
			inScene = true;
			Host.scene.Add(this);
		}
		internal void Attach(Component c) { c.owner = this; components.Add(c); }

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { Transform p = transform.parent; return active && (p == null || p.gameObject.activeInHierarchy); }
		}
		/// <summary>Activating calls Awake (once) and OnEnable on the behaviours that become active, deactivating OnDisable.</summary>
		public void SetActive(bool value) {
			if (active == value) return;
			if (!value) Host.Sleep(this);
			active = value;
			if (value) Host.Awaken(this);
		}

		public T AddComponent<T>() where T : Component, new() { T c = new T(); Attach(c); return c; }
		public T GetComponent<T>() where T : class {
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}
		/// <summary>Looks in this object and its children, depth first, skipping inactive objects.</summary>
		public T GetComponentInChildren<T>() where T : class {
			if (!activeInHierarchy) return null;
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.children.Count; i++)
				found = transform.children[i].gameObject.GetComponentInChildren<T>();
			return found;
		}
		/// <summary>Looks in this object and then its parents, skipping inactive objects.</summary>
		public T GetComponentInParent<T>() where T : class {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : null;
				if (found != null) return found;
			}
			return null;
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Calls the method, public or private, on each MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName) {
			if (!Host.Broadcast(this, methodName)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>The first active object of the running scene with that name.</summary>
		public static GameObject Find(string name) { return First(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>The first active object of the running scene, in creation order, with that tag.</summary>
		public static GameObject FindGameObjectWithTag(string tag) { return First(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.scene.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
		static GameObject First(Predicate<GameObject> match) {
			return Host.scene.Find(g => match(g) && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public Camera camera { get { return owner.camera; } }
		public Light light { get { return owner.light; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Animation animation { get { return owner.animation; } }
	}

	public class Behaviour : Component {
		bool on = true;
		/// <summary>Enabling a behaviour of an active object calls its OnEnable, disabling its OnDisable.</summary>
		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b == null) return;
				if (!value) Host.Disable(b);
				else if (b.awoken && owner.inScene && owner.activeInHierarchy) Host.Awaken(b);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, live, started;
		/// <summary>Runs the routine to its first yield now, and on from there in later frames.</summary>
		public void StartCoroutine(IEnumerator routine) { Host.Resume(new Host.Routine { owner = this, steps = routine }); }
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform up;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the local position and rotation.</summary>
		public Transform parent {
			get { return up; }
			set {
				if (up != null) up.children.Remove(this);
				up = value;
				if (value != null) value.children.Add(this);
			}
		}
		public Vector3 position {
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}
		public Quaternion rotation {
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) {
			Quaternion turn = Quaternion.Euler(x, y, z);
			if (relativeTo == Space.Self) localRotation = localRotation * turn;
			else rotation = turn * rotation;
		}
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
	}
}
