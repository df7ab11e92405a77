// Stand-in for UnityEngine's services: Random, Time, Debug, Screen, SystemInfo, Input, PlayerPrefs (kept in a file
// under Application.persistentDataPath), Application, Resources and WWW (which reaches nothing: it logs its URL).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public static class Random {
		static System.Random generator = new System.Random ();

		public static void InitState (int seed) { generator = new System.Random (seed); }
		public static float value { get { return (float)generator.NextDouble (); } }
		public static int Range (int min, int max) { return min < max ? generator.Next (min, max) : min; }
		public static float Range (float min, float max) { return min + (float)generator.NextDouble () * (max - min); }
	}

	public static class Time {
		public static float time { get { return (float)Host.now; } }
		/// <summary>
		/// Host sets this to its fixed step on every frame. Unity's value follows the real length
		/// of each frame.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Screen {
		/// <summary>
		/// These are fixed, assignable fields here. Unity's are read-only and give the real screen
		/// size.
		/// </summary>
		public static int width = 1080, height = 1920;
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier {
			get { return Convert.ToHexString (SHA1.HashData (Encoding.UTF8.GetBytes (Environment.MachineName))).ToLowerInvariant (); }
		}
	}

	public static class Input {
		public static int touchCount { get { return Host.touchCount; } }
		public static bool GetMouseButton (int button) { return button == 0 && Host.mouseButton; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (FilePath))
						foreach (string line in File.ReadAllLines (FilePath)) {
							string[] pair = line.Split ('\t');
							values [pair [0]] = int.Parse (pair [1]);
						}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return Values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) { Values [key] = value; }

		public static void Save () {
			File.WriteAllLines (FilePath, Values.Select (pair => pair.Key + "\t" + pair.Value));
		}

		public static void DeleteAll () { Values.Clear (); }
	}

	public static class Application {
		public static string persistentDataPath {
			get {
				// The folder comes from PERSISTENT_DATA_PATH or the temp folder here, and it is
				// created on each read. Unity gives the platform's own folder for the application.
				string path = Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty (path))
					path = Path.Combine (Path.GetTempPath (), "persistent-data");
				Directory.CreateDirectory (path);
				return path;
			}
		}

		// There is no renderer: the screenshot is a blank 1x1 image.
		public static void CaptureScreenshot (string filename) {
			File.WriteAllBytes (Path.Combine (persistentDataPath, filename),
				Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
		}
	}

	public static class Resources {
		public static Object Load (string path) {
			return Host.prefabs.TryGetValue (path, out GameObject prefab) ? prefab : null;
		}
	}

	public class WWW {
		public readonly string url;

		public WWW (string url) {
			this.url = url;
			Debug.Log ("WWW " + url);
		}

		public static string EscapeURL (string s) { return WebUtility.UrlEncode (s); }
	}
}
