// The stand-in engine's host (not Unity API): does what Unity's player does. It runs frames and physics steps
// for a span of simulated time, registers prefabs under Resources paths, sets the input state, delivers the
// contacts that a physics engine would, and clears the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		public const float step = 0.02f;

		internal class Pending {
			public MonoBehaviour behaviour;
			public string method;
			public double time;
			public float repeat;
		}

		internal static double now;
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		internal static readonly List<Pending> invokes = new List<Pending> ();
		internal static int touchCount;
		internal static bool mouseButton;

		// Takes the object out of the scene and keeps it as the prefab that Resources.Load finds at that path.
		public static void Prefab (string path, GameObject prefab) {
			foreach (GameObject g in prefab.Tree ()) {
				g.inScene = false;
				scene.Remove (g);
			}
			prefab.activeFlag = true;
			prefabs [path] = prefab;
		}

		public static void SetInput (int touchCountRec, bool mouseButtonRec) {
			touchCount = touchCountRec;
			mouseButton = mouseButtonRec;
		}

		// Sends OnCollisionEnter, OnCollisionStay or OnCollisionExit (with a Collision at the point), or
		// OnTriggerEnter or OnTriggerStay (with the other collider), to the target's components.
		public static void Contact (GameObject target, string callback, Collider other, Vector3 point) {
			if (!target.activeInHierarchy)
				return;
			object value = other;
			if (callback.StartsWith ("OnCollision"))
				value = new Collision { collider = other, contacts = new [] { new ContactPoint { point = point } } };
			foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour> ().ToArray ())
				mb.Call (callback, value);
		}

		// Each frame: Start where due, FixedUpdate, the physics step, Update, then the invokes that fell due.
		public static void Run (float seconds) {
			for (int frame = 0; frame < (int)Math.Round (seconds / step); frame++) {
				now += step;
				Time.deltaTime = step;
				foreach (MonoBehaviour mb in Running (false)) {
					mb.started = true;
					mb.Call ("Start");
				}
				foreach (MonoBehaviour mb in Running (true))
					mb.Call ("FixedUpdate");
				foreach (GameObject g in scene.ToArray ())
					if (g.activeInHierarchy)
						foreach (Rigidbody body in g.components.OfType<Rigidbody> ())
							if (!body.isKinematic)
								g.transform.position = g.transform.position + body.velocity * step;
				foreach (MonoBehaviour mb in Running (true))
					mb.Call ("Update");
				RunInvokes ();
			}
		}

		static bool Live (MonoBehaviour mb) {
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		// The started behaviours, or those still to start, that are live when their turn comes.
		static IEnumerable<MonoBehaviour> Running (bool started) {
			MonoBehaviour[] all = scene.ToArray ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ();
			foreach (MonoBehaviour mb in all)
				if (mb.started == started && Live (mb))
					yield return mb;
		}

		static void RunInvokes () {
			while (true) {
				Pending next = null;
				foreach (Pending p in invokes)
					if (p.time <= now + 1e-6 && (next == null || p.time < next.time))
						next = p;
				if (next == null)
					return;
				if (next.repeat > 0f)
					next.time += next.repeat;
				else
					invokes.Remove (next);
				next.behaviour.Call (next.method);
			}
		}

		// A new, empty scene: every object is dropped without callbacks, as when a scene is unloaded.
		public static void Clear () {
			foreach (GameObject g in scene) {
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			scene.Clear ();
			prefabs.Clear ();
			invokes.Clear ();
			now = 0;
			SetInput (0, false);
		}
	}
}
