// Stand-in for the Unity engine's platform services: screen, input, saved prefs, resources,
// sound, camera and local file loading. No art or sound ships: Resources gives blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum SystemLanguage { English, Japanese }

	public static class Application {
		/// <summary>Japanese when LANG starts with "ja", else English.</summary>
		public static SystemLanguage systemLanguage {
			get { return (Environment.GetEnvironmentVariable ("LANG") ?? string.Empty).StartsWith ("ja") ? SystemLanguage.Japanese : SystemLanguage.English; }
		}
		public static string streamingAssetsPath { get { return Path.Combine (AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath (); } }
		public static int targetFrameRate { get; set; }
	}

	public static class SystemInfo {
		public static bool supportsImageEffects { get { return true; } }
	}

	public static class Screen {
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	/// <summary>The pointer as mouse button 0; the host presses, moves and releases it.</summary>
	public static class Input {
		internal static Vector2 nextPosition;
		internal static bool nextDown, nextUp;
		static bool down, up;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown (int button) { return down; }
		public static bool GetMouseButtonUp (int button) { return up; }
		internal static void NextFrame () {
			mousePosition = nextPosition;
			down = nextDown;
			up = nextUp;
			nextDown = nextUp = false;
		}
	}

	/// <summary>Kept in a text file whose path the host gives (one "key, kind, value" line a key), or in memory.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		static string file;

		internal static void Open (string path) {
			values.Clear ();
			file = path;
			if (path == null || !File.Exists (path)) return;
			foreach (string[] parts in File.ReadAllLines (path).Select (line => line.Split ('\t', 3)).Where (parts => parts.Length == 3)) {
				values [parts [0]] = parts [1] == "i" ? int.Parse (parts [2]) : parts [2];
			}
		}
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt (string key, int value) { values [key] = value; Write (); }
		public static void SetString (string key, string value) { values [key] = value; Write (); }
		public static void DeleteAll () { values.Clear (); Write (); }
		static void Write () {
			if (file != null) File.WriteAllLines (file, values.Select (p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public static class Resources {
		/// <summary>A blank placeholder named after the path's last part; null for an empty name.</summary>
		public static Object Load (string path, Type systemTypeInstance) {
			string assetName = path.Substring (path.LastIndexOf ('/') + 1);
			if (assetName.Length == 0) return null;
			if (systemTypeInstance == typeof (Sprite)) return new Sprite { name = assetName };
			if (systemTypeInstance == typeof (AudioClip)) return new AudioClip { name = assetName };
			return null;
		}
	}

	/// <summary>Prints what it plays.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; Say ("play", clip); }
		public void PlayOneShot (AudioClip oneShot) { Say ("one shot", oneShot); }
		public void Stop () { isPlaying = false; Say ("stop", clip); }
		public void Pause () { isPlaying = false; Say ("pause", clip); }
		static void Say (string what, AudioClip sound) { Debug.Log ("[sound] " + what + " " + (sound == null ? "-" : sound.name)); }
	}

	public class Camera : Behaviour {
		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main {
			get { return Runtime.objects.Where (g => g.activeInHierarchy && g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}
	}

	/// <summary>Reads a local file at once; error is null unless the file can't be read.</summary>
	public class WWW : IDisposable {
		public byte[] bytes { get; }
		public string error { get; }
		public WWW (string url) {
			if (File.Exists (url)) {
				bytes = File.ReadAllBytes (url);
			} else {
				bytes = new byte[0];
				error = "Couldn't open file " + url;
			}
		}
		public void Dispose () { }
	}
}
