// The host's part: starts the game (a chapter as the title's start button would, else the saved
// progress) and plays the commands read from standard input, one a line.
using System;
using System.Globalization;
using EngineHost;
using UnityEngine;
using UnityEngine.SceneManagement;

// "--prefs" takes the next argument as the prefs file, and any other argument is read as the
// chapter, so "3 --prefs p.txt" gives chapter 3 and the file p.txt.
int chapter = 0;
string prefs = "PlayerPrefs.txt";
for (int i = 0; i < args.Length; i++) {
	if (args [i] == "--prefs") prefs = args [++i];
	else chapter = int.Parse (args [i]);
}
Host.Start ("Title", prefs);
// With no chapter given and a saved playing chapter, Main loads to resume the game; otherwise
// Math.Max makes a chapter of 0 or below start chapter 1.
if (chapter == 0 && PlayerPrefs.HasKey (Flag.PlayingChapter)) {
	SceneManager.LoadScene ("Main");
} else {
	// No saved progress: a new game
	DataManager.Instance.StartGame (Math.Max (chapter, 1));
}
Host.Run (3f);

string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	Console.WriteLine ("> " + line);
	try {
		Play (words);
	} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
		// Only parse and lookup errors print as "? message", and reading goes on with the next
		// line; any other exception ends the program.
		Console.WriteLine ("? " + e.Message);
	}
}

static void Play (string[] words) {
	// Three words with a number second mean a point: "tap 100 200" taps the point (100, 200),
	// while "tap btnMenu 1" taps the second active btnMenu.
	bool atPoint = words.Length == 3 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
	Vector2 point = atPoint ? new Vector2 (Number (words [1]), Number (words [2])) : Vector2.zero;
	int n = !atPoint && words.Length > 2 ? int.Parse (words [2]) : 0;
	switch (words [0]) {
	case "tap":
		if (atPoint) Host.Tap (point); else Host.Tap (words [1], n);
		break;
	case "hold":
		if (atPoint) Host.Hold (point); else Host.Hold (words [1], n);
		break;
	case "swipe":
		// Points count down from the top of the screen, so up is a negative y.
		Vector2 delta = words [1] == "left" ? new Vector2 (-100f, 0f) : words [1] == "right" ? new Vector2 (100f, 0f) : words [1] == "up" ? new Vector2 (0f, -100f) : throw new ArgumentException ("swipe left, right or up");
		Host.Swipe (Host.Center (Host.Find ("RoomView")), delta);
		break;
	case "wait":
		Host.Run (Number (words [1]));
		break;
	case "look":
		Console.Write (Host.ScreenText ());
		break;
	default:
		throw new ArgumentException ("commands: tap, hold, swipe, wait, look");
	}
}

static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }
