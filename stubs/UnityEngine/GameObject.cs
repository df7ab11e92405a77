// Stand-in for UnityEngine.GameObject: components, activation with Unity's life cycle callbacks, SendMessage, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeFlag = true;
		internal bool inScene;

		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag is not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name) : this (name, false, true) {}

		public GameObject (string name, params Type[] components) : this (name, components.Contains (typeof (RectTransform)), true) {
			foreach (Type type in components)
				if (type != typeof (RectTransform))
					AddComponent (type);
		}

		internal GameObject (string name, bool rect, bool scene) {
			this.name = name;
			transform = (Transform)Add (rect ? typeof (RectTransform) : typeof (Transform));
			inScene = scene;
			if (scene)
				Host.scene.Add (this);
		}

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy {
			get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (value == activeFlag)
				return;
			bool was = activeInHierarchy;
			activeFlag = value;
			if (inScene && was != activeInHierarchy)
				Activate (activeInHierarchy);
		}

		// Awake once, OnEnable and OnDisable on each change of activeInHierarchy, parents before children.
		internal void Activate (bool active) {
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour mb && !mb.destroyed) {
					if (active) {
						if (!mb.awoken) {
							mb.awoken = true;
							mb.Call ("Awake");
						}
						if (mb.enabled && !mb.enableCalled && !destroyed && activeInHierarchy) {
							mb.enableCalled = true;
							mb.Call ("OnEnable");
						}
					} else if (mb.enableCalled) {
						mb.enableCalled = false;
						mb.Call ("OnDisable");
					}
				}
			foreach (Transform child in transform.children.ToArray ())
				if (child.gameObject.activeFlag && child.gameObject.activeInHierarchy == active)
					child.gameObject.Activate (active);
		}

		internal IEnumerable<GameObject> Tree () {
			yield return this;
			foreach (Transform child in transform.children.ToArray ())
				foreach (GameObject g in child.gameObject.Tree ())
					yield return g;
		}

		internal Component Add (Type type) {
			var c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			Component c = Add (type);
			if (inScene && activeInHierarchy && c is MonoBehaviour mb) {
				mb.awoken = true;
				mb.Call ("Awake");
				if (mb.enabled && !mb.destroyed) {
					mb.enableCalled = true;
					mb.Call ("OnEnable");
				}
			}
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default (T);
		}

		public T GetComponentInChildren<T> () {
			T[] found = GetComponentsInChildren<T> ();
			return found.Length > 0 ? found [0] : default (T);
		}

		// Components of active objects only, this one first, as Unity's default.
		public T[] GetComponentsInChildren<T> () {
			var found = new List<T> ();
			foreach (GameObject g in Tree ())
				if (g.activeInHierarchy)
					found.AddRange (g.components.OfType<T> ());
			return found.ToArray ();
		}

		public void SendMessage (string methodName, SendMessageOptions options) {
			Send (methodName, null, options);
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			Send (methodName, value, options);
		}

		void Send (string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour mb && !mb.destroyed)
					received |= mb.Call (methodName, value);
			// A missing receiver is only written to the console here; Unity reports it as an
			// error.
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name) {
			return Host.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}
}
