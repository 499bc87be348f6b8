using System;
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Engine state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does and plays it with taps on the screen.
/// </summary>
public abstract class GameTest : IDisposable {
	/// <summary>
	/// The title's start button for the chapter; the saved progress given is written before Main
	/// loads. A chapter 1 game with progress skips the tutorial.
	/// </summary>
	protected static void Play (int chapter, params (string key, int value)[] progress) {
		Host.Start ("Title");
		DataManager.Instance.StartGame (chapter);
		if (chapter == 1 && progress.Length > 0) DataManager.Instance [Flag.PlayingChapter] = 1;
		foreach (var (key, value) in progress) DataManager.Instance [key] = value;
		Host.Run (2f);
	}

	/// <summary>
	/// Taps each named object in turn; "Name:n" is its n-th active one.
	/// </summary>
	protected static void Tap (params string[] names) {
		foreach (string[] name in names.Select (n => n.Split (':'))) {
			Host.Tap (name [0], name.Length > 1 ? int.Parse (name [1]) : 0);
		}
	}

	protected static void Swipe (float dx, float dy) {
		Host.Swipe (Host.Center (Host.Find ("RoomView")), new Vector2 (dx, dy));
	}

	protected static string Sprite (string name, int n = 0) { return Host.Find (name, n).GetComponent<Image> ().sprite?.name; }

	protected static int Saved (string key) { return DataManager.Instance [key]; }

	protected static bool Shown (string name) { return Host.ScreenText ().Split ('\n').Any (line => line.StartsWith (name + " ")); }

	protected static GameManager Game { get { return GameManager.Instance; } }

	/// <summary>
	/// The game threw nothing along the way.
	/// </summary>
	public void Dispose () { Assert.Empty (Host.Errors); }
}
