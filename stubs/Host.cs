// The host program's side of the engine stand-in, not a Unity API: it starts the game, runs
// frames, feeds the pointer and prints the screen as text. Points are the room's layout units:
// half a screen pixel, counted from the top-left corner of the 640 x 1136 screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace EngineHost {
	public static class Host {
		/// <summary>Exceptions the game threw since the start; each was logged and ended only its own call.</summary>
		public static IReadOnlyList<Exception> Errors { get { return Runtime.errors; } }

		/// <summary>Clears the engine, opens the prefs (a file, or memory when null), calls the game's
		/// [RuntimeInitializeOnLoadMethod] methods, then loads the scene.</summary>
		public static void Start (string scene, string prefsFile = null) {
			Runtime.Reset ();
			PlayerPrefs.Open (prefsFile);
			Advertisement.isReady = true;
			Advertisement.result = ShowResult.Finished;
			IEnumerable<MethodInfo> starts = Assembly.Load ("Assembly-CSharp").GetTypes ()
				.SelectMany (t => t.GetMethods (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where (m => m.IsDefined (typeof (RuntimeInitializeOnLoadMethodAttribute)));
			foreach (MethodInfo start in starts) start.Invoke (null, null);
			SceneManager.LoadScene (scene);
			Run (0f);
		}

		/// <summary>Runs the frames of the given seconds, one frame at least.</summary>
		public static void Run (float seconds) {
			int frames = Math.Max (1, (int)Math.Round (seconds / Runtime.FrameTime));
			for (int i = 0; i < frames; i++) Runtime.Step ();
		}

		public static void Press (Vector2 point) {
			Move (point);
			Input.nextDown = true;
		}
		public static void Move (Vector2 point) { Input.nextPosition = Pixels (point); }
		static Vector2 Pixels (Vector2 point) { return new Vector2 (point.x * 2f, Screen.height - point.y * 2f); }
		public static void Release () { Input.nextUp = true; }

		/// <summary>Each gesture is followed by half a second of frames.</summary>
		public static void Tap (Vector2 point) { Gesture (point, Vector2.zero, 0f); }
		public static void Hold (Vector2 point) { Gesture (point, Vector2.zero, 0.6f); }
		public static void Swipe (Vector2 from, Vector2 delta) { Gesture (from, delta, 0f); }
		public static void Tap (string objectName, int n = 0) { Tap (TapPoint (Find (objectName, n))); }
		public static void Hold (string objectName, int n = 0) { Hold (TapPoint (Find (objectName, n))); }
		static void Gesture (Vector2 from, Vector2 delta, float pressTime) {
			Press (from);
			Run (pressTime);
			Move (from + delta);
			Run (0f);
			Release ();
			Run (0.5f);
		}

		/// <summary>The n-th active object of that name, counted from 0 in drawing order.</summary>
		public static GameObject Find (string objectName, int n = 0) {
			GameObject found = Runtime.DrawOrder ().Where (g => g.name == objectName && g.activeInHierarchy).ElementAtOrDefault (n);
			if (found == null) throw new ArgumentException ("no active object " + objectName + " " + n);
			return found;
		}

		public static Vector2 Center (GameObject go) { return Rect (go) [0]; }

		/// <summary>A point where the object is the topmost raycast hit: its centre if it can be, else the
		/// first such point of a 9 x 9 grid over it.</summary>
		static Vector2 TapPoint (GameObject go) {
			Vector2[] rect = Rect (go);
			for (int i = -1; i < 81; i++) {
				Vector2 point = i < 0 ? rect [0] : rect [0] + new Vector2 (rect [1].x * (i % 9 - 4) / 9f, rect [1].y * (i / 9 - 4) / 9f);
				List<RaycastResult> hits = new List<RaycastResult> ();
				EventSystem.current.RaycastAll (new PointerEventData (EventSystem.current) { position = Pixels (point) }, hits);
				if (hits.Count > 0 && hits [0].gameObject == go) return point;
			}
			return rect [0];
		}

		/// <summary>Centre and size in points.</summary>
		static Vector2[] Rect (GameObject go) {
			((RectTransform)go.transform).ScreenRect (out Vector2 center, out Vector2 size);
			return new[] { new Vector2 (center.x / 2f, (Screen.height - center.y) / 2f), new Vector2 (size.x / 2f, size.y / 2f) };
		}

		/// <summary>Every active Image and Text that shows or takes taps ("(touch)" when it only takes
		/// taps), with its name, sprite or text, centre and size, leaving out what an opaque Image drawn
		/// later covers whole.</summary>
		public static string ScreenText () {
			List<(GameObject go, Graphic graphic, float alpha, Vector2[] rect)> shown = Runtime.DrawOrder ()
				.Where (g => g.activeInHierarchy)
				.Select (g => (go: g, graphic: g.GetComponent<Graphic> ()))
				.Where (e => e.graphic != null && e.graphic.enabled)
				.Select (e => (e.go, e.graphic, alpha: e.graphic.color.a * Alpha (e.go), rect: Rect (e.go)))
				.Where (e => (e.alpha > 0f || e.graphic.raycastTarget && e.graphic is Image) && !(e.graphic is Text text && text.text.Length == 0))
				.ToList ();
			StringBuilder screen = new StringBuilder ();
			for (int i = 0; i < shown.Count; i++) {
				var e = shown [i];
				if (shown.Skip (i + 1).Any (later => later.graphic is Image && later.alpha >= 1f && Covers (later.rect, e.rect))) continue;
				string label = e.graphic is Text t ? "\"" + t.text.Replace ("\n", "\\n") + "\"" : e.alpha <= 0f ? "(touch)" : ((Image)e.graphic).sprite?.name ?? e.graphic.color.ToString ();
				screen.AppendLine (e.go.name + " " + label + " at " + e.rect [0] + " size " + e.rect [1]);
			}
			return screen.ToString ();
		}
		static float Alpha (GameObject go) {
			float alpha = 1f;
			for (Transform t = go.transform; t != null; t = t.parent) {
				CanvasGroup group = t.gameObject.GetComponent<CanvasGroup> ();
				if (group != null) alpha *= group.alpha;
			}
			return alpha;
		}
		static bool Covers (Vector2[] outer, Vector2[] inner) {
			return Math.Abs (outer [0].x - inner [0].x) <= (outer [1].x - inner [1].x) / 2f + 0.01f
				&& Math.Abs (outer [0].y - inner [0].y) <= (outer [1].y - inner [1].y) / 2f + 0.01f;
		}
	}
}
