// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: the callbacks are found by name, of any
// visibility, and Invoke runs on the engine's simulated clock.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T> ();
				if (found != null)
					return found;
			}
			return default (T);
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// Setting enabled here only changes the field, and no OnEnable or OnDisable is sent; in
		/// Unity, setting Behaviour.enabled calls those callbacks.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, enableCalled, started;
		static readonly Dictionary<(Type, string), List<MethodInfo>> methods = new Dictionary<(Type, string), List<MethodInfo>> ();

		// Calls the named method with no argument, or with the value where it takes one; false where there is none.
		internal bool Call (string methodName, object value = null) {
			foreach (MethodInfo method in Methods (GetType (), methodName)) {
				try {
					method.Invoke (this, method.GetParameters ().Length == 0 ? null : new [] { value });
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				}
				return true;
			}
			return false;
		}

		static List<MethodInfo> Methods (Type type, string methodName) {
			if (!methods.TryGetValue ((type, methodName), out List<MethodInfo> found)) {
				found = new List<MethodInfo> ();
				for (Type t = type; t != typeof (MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == methodName && m.GetParameters ().Length <= 1)
							found.Add (m);
				methods [(type, methodName)] = found;
			}
			return found;
		}

		public void Invoke (string methodName, float time) {
			InvokeRepeating (methodName, time, 0f);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Host.invokes.Add (new Host.Pending { behaviour = this, method = methodName, time = Host.now + time, repeat = repeatRate });
		}

		public void CancelInvoke () {
			Host.invokes.RemoveAll (p => p.behaviour == this);
		}

		public void CancelInvoke (string methodName) {
			Host.invokes.RemoveAll (p => p.behaviour == this && p.method == methodName);
		}

		public bool IsInvoking (string methodName) {
			return Host.invokes.Exists (p => p.behaviour == this && p.method == methodName);
		}
	}
}
