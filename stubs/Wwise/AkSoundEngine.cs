// Stand-in for Wwise (AkSoundEngine), the sound engine: logs each call instead of playing sound.
using System.Globalization;
using UnityEngine;

public static class AkSoundEngine {
	public static void PostEvent (string eventName, GameObject gameObject) {
		Debug.Log ("Wwise PostEvent " + eventName + " on " + gameObject.name);
	}

	public static void SetRTPCValue (string name, float value, GameObject gameObject) {
		Debug.Log ("Wwise SetRTPCValue " + name + "=" + value.ToString (CultureInfo.InvariantCulture) + " on " + gameObject.name);
	}

	// bankId: the FNV-1 hash of the lower-case name, the same on every run.
	public static void LoadBank (string bankName, int memPoolId, out uint bankId) {
		bankId = 2166136261;
		foreach (char c in bankName.ToLowerInvariant ())
			bankId = (bankId * 16777619) ^ c;
		Debug.Log ("Wwise LoadBank " + bankName);
	}
}
