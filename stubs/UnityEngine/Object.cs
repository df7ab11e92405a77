// Stand-in for UnityEngine.Object: names, Instantiate (copies a whole GameObject hierarchy), Destroy, the Find
// methods, and Unity's "fake null" (a destroyed object compares equal to null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage (AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {}

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator == (Object a, Object b) {
			bool aNull = ReferenceEquals (a, null) || a.destroyed;
			bool bNull = ReferenceEquals (b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object other) { return ReferenceEquals (this, other); }

		public override int GetHashCode () { return base.GetHashCode (); }

		public static T Instantiate<T> (T original) where T : Object {
			return (T)Instantiate ((Object)original);
		}

		// Copies the hierarchy as Unity serializes it: the public fields of each component, with references to
		// objects inside the copied hierarchy pointing at their copies.
		public static Object Instantiate (Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (source, null, map);
			// Only public, non-readonly fields are copied. Private fields marked SerializeField,
			// and state kept behind properties such as a renderer's material, start fresh on the
			// copy. Unity copies both.
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo field in pair.Key.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
						if (!field.IsInitOnly)
							field.SetValue (pair.Value, MapValue (field.GetValue (pair.Key), map));
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (Object o in map.Values)
				if (o is GameObject g) {
					g.inScene = true;
					Host.scene.Add (g);
				}
			if (copy.activeSelf)
				copy.Activate (true);
			return map [original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject (source.name, source.transform is RectTransform, false);
			go.tag = source.tag;
			go.activeFlag = source.activeSelf;
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (source.transform is RectTransform rect)
				((RectTransform)go.transform).sizeDelta = rect.sizeDelta;
			go.transform.Attach (parent);
			foreach (Component c in source.components)
				if (!(c is Transform))
					map [c] = go.Add (c.GetType ());
			foreach (Transform child in source.transform.children)
				CopyTree (child.gameObject, go.transform, map);
			return go;
		}

		static object MapValue (object value, Dictionary<Object, Object> map) {
			if (value is Object o)
				return map.TryGetValue (o, out Object copy) ? copy : o;
			if (value is Array array) {
				var copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue (MapValue (array.GetValue (i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				var copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list)
					copy.Add (MapValue (item, map));
				return copy;
			}
			return value;
		}

		// Takes a GameObject and its children out of the scene after OnDisable and OnDestroy, or removes a component.
		public static void Destroy (Object obj) {
			// Destruction happens at once here, callbacks included. Unity delays the actual
			// destruction until after the current Update loop.
			if (obj == null)
				return;
			if (obj is GameObject go) {
				go.SetActive (false);
				foreach (GameObject g in go.Tree ())
					foreach (Component c in g.components.ToArray ())
						if (c is MonoBehaviour mb && mb.awoken)
							mb.Call ("OnDestroy");
				go.transform.Attach (null);
				foreach (GameObject g in go.Tree ()) {
					Host.scene.Remove (g);
					g.destroyed = true;
					foreach (Component c in g.components)
						Forget (c);
				}
			} else if (obj is Component c && !(c is Transform)) {
				if (c is MonoBehaviour mb) {
					if (mb.enableCalled)
						mb.Call ("OnDisable");
					if (mb.awoken)
						mb.Call ("OnDestroy");
				}
				c.gameObject.components.Remove (c);
				Forget (c);
			}
		}

		static void Forget (Component c) {
			c.destroyed = true;
			Host.invokes.RemoveAll (p => p.behaviour == c);
		}

		/// <summary>
		/// This does nothing here, and Host.Clear drops the object with the rest of the scene. In
		/// Unity, the object is kept when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {}

		public static T FindObjectOfType<T> () where T : Object {
			return FindObjectOfType (typeof (T)) as T;
		}

		public static Object FindObjectOfType (Type type) {
			foreach (GameObject g in Host.scene.ToArray ())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType (c))
							return c;
			return null;
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			var found = new List<T> ();
			foreach (GameObject g in Host.scene.ToArray ())
				if (g.activeInHierarchy)
					found.AddRange (g.components.OfType<T> ());
			return found.ToArray ();
		}
	}
}
