/*
 * Plays the second room and the ending from a chapter 2 game with IsChapter2Start set. The tests
 * cover picking up the remote and the score, the button box that reads the first room's StatePC,
 * the volume dials, the stairs between the rooms, and the take-off. The ending leads to a result
 * screen whose share button copies a streaming asset into the temporary cache.
 */
using System.IO;
using EngineHost;
using UnityEngine;
using Xunit;

/// <summary>
/// The second room, the take-off and the ending.
/// </summary>
public class Room2Tests : GameTest {
	[Fact]
	public void TheRemoteAndScoreArePickedUpAndTheButtonBoxNeedsTheSecondCodeBeforeGivingTheCore () {
		Play (2, (Flag.IsChapter2Start, 1));
		Tap ("UnderCockpitZone", "Remocon", "UnderCockpitZone");
		Assert.Equal (1, Saved (Flag.ItemRemocon));
		Swipe (100f, 0f);
		Tap ("CockpitZone", "HeliBackZone", "HeriPaper", "HeliBackZone", "CockpitZone");
		Assert.Equal (1, Saved (Flag.ItemMusicScore));
		Swipe (100f, 0f);
		Swipe (100f, 0f);
		// With StatePC at its start value the 8, 3, 4 entry doesn't solve the box.
		Tap ("UnderPortZone", "BtnBoxZone", "Numberbtns:8", "Numberbtns:3", "Numberbtns:4");
		Assert.Equal (0, Saved (Flag.SolveBoxPuzzle));

		// Setting StatePC to 4 makes the same entry solve the box, and the score flag moves to 10.
		DataManager.Instance [Flag.StatePC] = 4;
		Tap ("BtnBoxZone", "BtnBoxZone", "Numberbtns:8", "Numberbtns:3", "Numberbtns:4");
		Assert.Equal (1, Saved (Flag.SolveBoxPuzzle));
		Assert.Equal (10, Saved (Flag.ItemMusicScore));
		Tap ("BtnBox", "BtnBox");
		Assert.Equal (1, Saved (Flag.ItemCore));
	}

	[Fact]
	public void TheVolumeDialsAt5174OpenTheWindow () {
		Play (2, (Flag.IsChapter2Start, 1));
		Swipe (100f, 0f);
		Swipe (100f, 0f);
		Tap ("VolumeSwitchZone");
		// Tap counts per dial, by index; 5, 1, 7, 3 leave the puzzle unsolved, and one more tap on
		// dial 3 below solves it.
		int[] turns = { 5, 1, 7, 3 };
		for (int dial = 0; dial < turns.Length; dial++) {
			for (int i = 0; i < turns [dial]; i++) Host.Tap ("VolumeSwitch", dial);
		}
		Assert.Equal (0, Saved (Flag.SolveVolumePuzzle));
		Host.Tap ("VolumeSwitch", 3);
		// Solving stops play for a scene; after 10 seconds the flag is set, play resumes and the
		// zone shows volumeswitch2.
		Assert.Equal (GameManager.State.Stop, Game.state);
		Host.Run (10f);
		Assert.Equal (1, Saved (Flag.SolveVolumePuzzle));
		Assert.Equal (GameManager.State.Play, Game.state);
		Assert.Equal ("volumeswitch2", Sprite ("VolumeSwitchZone"));
	}

	[Fact]
	public void TheStairsLeadDownToTheFirstRoomAndBackUp () {
		Play (2, (Flag.IsChapter2Start, 1));
		Swipe (100f, 0f);
		Swipe (100f, 0f);
		Tap ("EnterStairZone", "EnterStair");
		Host.Run (2f);
		Tap ("StairTo1F");
		Host.Run (2f);
		// Going down shows the first room's wall art as north4, and coming back up shows 2north.
		Assert.Equal ("north4", Sprite ("north"));
		Swipe (100f, 0f);
		Swipe (100f, 0f);
		Tap ("DoorZone", "Door");
		Host.Run (2f);
		Tap ("StairTo2F");
		Host.Run (2f);
		Assert.Equal ("2north", Sprite ("north"));
	}

	[Fact]
	public void TheHeliKeyStartsTheEngineAndTheTakeOffEndsInTheResultScreenThatShares () {
		Play (2, (Flag.IsChapter2Start, 1), (Flag.ItemKeyHeri, 2));
		Swipe (100f, 0f);
		Tap ("CockpitZone", "HeliFrontZone", "ControlPanelRightZone", "ItemKeyHeri", "ControlPanelLock", "ControlPanelRightZone");
		Assert.Equal ("ControlPanelRightZone", Game.currentViewObj.name);
		Host.Run (2f);
		Tap ("EscapeSwitch");
		// After 19 seconds the take-off waits on a gesture in view1, and a downward swipe sets
		// ClearChapter to 2 and the Finish state.
		Host.Run (19f);
		Assert.Equal ("view1", Game.currentViewObj.name);
		Assert.True (Shown ("gestureImage"));
		Swipe (0f, -100f);
		Assert.Equal (2, Saved (Flag.ClearChapter));
		Assert.Equal (GameManager.State.Finish, Game.state);
		Host.Run (10f);
		Assert.Equal ("escape", Sprite ("view1"));
		Assert.True (Shown ("btnMenu") && Shown ("btnHint"));

		string shared = Path.Combine (Application.temporaryCachePath, "escape.jpg");
		// The cached file is deleted first, so the byte comparison proves this tap wrote it as a
		// copy of the streaming asset.
		File.Delete (shared);
		Tap ("btnShare");
		string asset = Path.Combine (Application.streamingAssetsPath, "escape.jpg");
		Assert.Equal (File.ReadAllBytes (asset), File.ReadAllBytes (shared));

		// An image that can't be loaded is not written as an empty file
		File.Delete (shared);
		// The asset is moved aside and restored in finally, so it is never left missing for later
		// tests.
		File.Move (asset, asset + ".away");
		try {
			Tap ("btnShare");
		} finally {
			File.Move (asset + ".away", asset);
		}
		Assert.False (File.Exists (shared));
	}
}
