// Stand-in for Unity's Android bridge: the phone is a stand-in that keeps each call made on its objects, and
// logs the intent that an activity is started with.
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		readonly string className;
		readonly object[] args;
		public readonly List<string> calls = new List<string> ();

		public AndroidJavaObject (string className, params object[] args) {
			this.className = className;
			this.args = args;
		}

		public void Call (string methodName, params object[] args) {
			calls.Add (methodName + "(" + string.Join (", ", args) + ")");
			if (methodName == "startActivity")
				Debug.Log ("Android startActivity " + args [0]);
		}

		// The Java setters return the object itself.
		public T Call<T> (string methodName, params object[] args) {
			Call (methodName, args);
			return (T)(object)this;
		}

		public T GetStatic<T> (string fieldName) {
			string value = className + "." + fieldName;
			return typeof (T) == typeof (string) ? (T)(object)value : (T)(object)new AndroidJavaObject (value);
		}

		public T CallStatic<T> (string methodName, params object[] args) {
			return (T)(object)new AndroidJavaObject (className + "." + methodName, args);
		}

		public override string ToString () {
			string text = args.Length > 0 ? className + "(" + string.Join (", ", args) + ")" : className;
			return calls.Count > 0 ? text + " {" + string.Join ("; ", calls) + "}" : text;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {}
	}
}
