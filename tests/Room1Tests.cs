/*
 * Walks the first room the way a player does. Swipes turn between the north, east, south and west
 * walls, a tap on a zone zooms into it, and a tap outside a zoomed zone backs out. Each puzzle
 * test seeds only the flags its step needs, so steps are checked one at a time: the cord, the PC
 * codes, the sofa boxes, the door, the safe, the books, the magnet box, the piano and the port.
 * Results are read from saved flags, the current view's name and the wall sprite names.
 */
using EngineHost;
using Xunit;

/// <summary>
/// Turning, zooming and the first room's puzzles.
/// </summary>
public class Room1Tests : GameTest {
	[Fact]
	public void SwipesTurnTheWallsAndTapsZoomIntoAZoneAndBackOut () {
		Play (1, (Flag.ItemCord, 0));
		// A right swipe from north reaches east; two left swipes from east pass north and reach
		// west.
		Swipe (100f, 0f);
		Assert.Equal ("east", Game.currentViewObj.name);
		Swipe (-100f, 0f);
		Swipe (-100f, 0f);
		Assert.Equal ("west", Game.currentViewObj.name);
		Assert.False (Shown ("north"));

		Tap ("PianoZone");
		Assert.Equal ("PianoZone", Game.currentViewObj.name);
		// A zoomed zone is shown at scale 1.
		Assert.Equal (1f, Host.Find ("PianoZone").transform.localScale.x);
		Assert.Equal ("piano1", Sprite ("PianoZone"));
		Assert.True (Shown ("MusicStandZone"));
		// Swipes don't turn the room while a zone is zoomed.
		Swipe (100f, 0f);
		Assert.Equal ("PianoZone", Game.currentViewObj.name);
		// This point, 150 left of and 200 below the zone's centre, lies outside the zone and
		// returns to the wall.
		Host.Tap (Host.Center (Host.Find ("PianoZone")) + new UnityEngine.Vector2 (-150f, -200f));
		Assert.Equal ("west", Game.currentViewObj.name);
		Assert.False (Shown ("MusicStandZone"));
	}

	[Fact]
	public void TheCordGoesIntoThePcThenTheWallAndThePcBootsForTenSecondsBeforeTakingTheCode () {
		Play (1, (Flag.ItemCord, 1));
		// Plugging the cord into the PC's power port moves its flag from 1 to 2.
		Tap ("PcZone", "PcLeftZone", "ItemCord", "PowerPort");
		Assert.Equal (2, Saved (Flag.ItemCord));
		// Backing out through PcLeftZone and PcZone reaches the wall socket; plugging in there
		// sets the cord flag to 10 and the north wall art to north2.
		Tap ("PcLeftZone", "PcZone", "ConcentZone", "ConcentPort");
		Assert.Equal (10, Saved (Flag.ItemCord));
		Assert.Equal ("north2", Sprite ("north"));

		Tap ("ConcentZone", "PcZone", "PcRightZone", "PowerBtn");
		// The power button stops play while the PC boots: after 9 seconds StatePC is still 0, and
		// after 10 it is 1, play resumes and the view is in front of the PC.
		Assert.Equal (GameManager.State.Stop, Game.state);
		Host.Run (9f);
		Assert.Equal (0, Saved (Flag.StatePC));
		Host.Run (1f);
		Assert.Equal (1, Saved (Flag.StatePC));
		Assert.Equal (GameManager.State.Play, Game.state);
		Assert.Equal ("PcFrontZone", Game.currentViewObj.name);
		// The digits are indices of the KeyboardKeys objects; this seven-press entry takes StatePC
		// from 1 to 2.
		foreach (int digit in new[] { 1, 3, 2, 0, 3, 1, 3 }) Host.Tap ("KeyboardKeys", digit);
		Assert.Equal (2, Saved (Flag.StatePC));
		Assert.Equal ("north4", Sprite ("north"));
	}

	[Fact]
	public void AWrongCodeIsClearedByAnEighthPress () {
		Play (1, (Flag.ItemCord, 10), (Flag.StatePC, 1), (Flag.ItemScrapPaper, 1));
		Tap ("PcZone", "PcFrontZone");
		// The first seven presses end on a wrong digit (2). The eighth press, 0, only clears the
		// entry, and the next six plus the press below make the right code.
		foreach (int digit in new[] { 1, 3, 2, 0, 3, 1, 2, 0, 1, 3, 2, 0, 3, 1 }) Host.Tap ("KeyboardKeys", digit);
		Assert.Equal (1, Saved (Flag.StatePC));
		Host.Tap ("KeyboardKeys", 3);
		Assert.Equal (2, Saved (Flag.StatePC));
		// Solving this code also sets the scrap paper flag to 10 and hides the paper from the bar.
		Assert.Equal (10, Saved (Flag.ItemScrapPaper));
		Assert.False (Shown ("ItemScrapPaper"));
	}

	[Fact]
	public void TheMusicPlayerOpensPlaysAndClosesAndPlayingItWakesThePiano () {
		Play (1, (Flag.ItemCord, 10), (Flag.StatePC, 2));
		Tap ("PcZone", "PcFrontZone", "MusicFile");
		Assert.Equal ("musicplayer", Sprite ("MusicFile"));
		// The second MusicFile tap plays the file on the SE source and sets StatePC to 3; a third
		// tap stops it.
		Tap ("MusicFile");
		Assert.Equal (3, Saved (Flag.StatePC));
		Assert.True (SoundManager.Instance.audioSE.isPlaying);
		Tap ("MusicFile");
		Assert.False (SoundManager.Instance.audioSE.isPlaying);
		Tap ("PaperFile");
		Assert.Equal ("2ndpass1", Sprite ("PaperFile"));
		// A second tap on the paper file closes it again.
		Tap ("PaperFile");
		Assert.False (ActionManager.Instance.isOpenPaperfile);
	}

	[Fact]
	public void TheSecondCodeIsFourLongPressesOfOneWithTheScoreHeld () {
		Play (1, (Flag.ItemCord, 10), (Flag.StatePC, 3), (Flag.ItemMusicScore, 1), (Flag.ItemManual, 2));
		Tap ("PcZone", "PcFrontZone", "PaperFile");
		// Short presses of key 1 never solve it, however many; only the four long holds after them
		// raise StatePC to 4 and move the manual flag to 10.
		for (int i = 0; i < 4; i++) Host.Tap ("KeyboardKeys", 1);
		Assert.Equal (3, Saved (Flag.StatePC));
		for (int i = 0; i < 4; i++) Host.Tap ("KeyboardKeys", 1);
		for (int i = 0; i < 4; i++) Host.Hold ("KeyboardKeys", 1);
		Assert.Equal (4, Saved (Flag.StatePC));
		Assert.Equal (10, Saved (Flag.ItemManual));
	}

	[Fact]
	public void TheBatteryOpensTheSofasLeftBoxWhosePlatesGiveTheDoorKey () {
		Play (1, (Flag.ItemBattery, 1), (Flag.ItemPlateT, 1), (Flag.ItemPlateH, 1), (Flag.ItemPlateX, 1), (Flag.ItemMagnet, 1));
		Swipe (100f, 0f);
		// Using the battery on TouchItemBattery sets StateSofa to 1 and the east wall art to
		// east2.
		Tap ("SofaZone", "ItemBattery", "ItemBattery", "TouchItemBattery");
		Assert.Equal (1, Saved (Flag.StateSofa));
		Assert.Equal ("east2", Sprite ("east"));
		// Here plate T goes into hollow 1 and its flag reads 10; a second tap on that hollow
		// returns it, so the flag goes back to 1.
		Tap ("SofaZone", "SofaLeftBoxZone", "ItemPlateT", "PieceHollows:1");
		Assert.Equal (10, Saved (Flag.ItemPlateT));
		Tap ("PieceHollows:1");
		Assert.Equal (1, Saved (Flag.ItemPlateT));
		// Once T, H, X and the magnet fill hollows 0 to 3, StateSofa is 2.
		Tap ("ItemPlateT", "PieceHollows:0", "ItemPlateH", "PieceHollows:1", "ItemPlateX", "PieceHollows:2", "ItemMagnet", "PieceHollows:3");
		Assert.Equal (2, Saved (Flag.StateSofa));
		Tap ("PieceHollows:3");
		Assert.Equal (10, Saved (Flag.ItemMagnet));
		// With the left box done, the right box holds the door key.
		Tap ("SofaLeftBoxZone", "SofaRightBoxZone", "SofaKey");
		Assert.Equal (1, Saved (Flag.ItemKeyDoor));
	}

	[Fact]
	public void TheDoorKeyUnlocksTheDoorWhichOpensOntoTheStairs () {
		Play (1, (Flag.ItemKeyDoor, 1));
		Swipe (100f, 0f);
		Swipe (100f, 0f);
		// While the door is locked, tapping it only shows door1.
		Tap ("DoorZone", "Door");
		Assert.Equal ("door1", Sprite ("DoorZone"));
		// After the key is used on the lock its flag is 10; the next Door tap shows south3, and
		// one more leads to view0.
		Tap ("DoorLockZone", "ItemKeyDoor", "DoorLock", "DoorLockZone");
		Assert.Equal (10, Saved (Flag.ItemKeyDoor));
		Tap ("Door");
		Assert.Equal ("south3", Sprite ("south"));
		Tap ("Door");
		Host.Run (2f);
		Assert.Equal ("view0", Game.currentViewObj.name);
		// view0 shows none of the room's zones, and StairTo1F brings back north with PcZone.
		Assert.False (Shown ("DoorZone"));
		Tap ("StairTo1F");
		Host.Run (2f);
		Assert.Equal ("north", Game.currentViewObj.name);
		Assert.True (Shown ("PcZone"));
	}

	[Fact]
	public void TheSafeOpensOnlyWithTheFinishedKeyAndHoldsPlateXAndTheBattery () {
		Play (1, (Flag.ItemKeyKinko, 2));
		Swipe (100f, 0f);
		// The first try leaves the key flag at 2; only after the key's own taps does the lock take
		// it, at 10.
		Tap ("KinkoZone", "ItemKeyKinko", "KinkoLock");
		Assert.Equal (2, Saved (Flag.ItemKeyKinko));
		Tap ("ItemKeyKinko", "ItemKeyKinko", "KinkoZone", "KinkoLock");
		Assert.Equal (10, Saved (Flag.ItemKeyKinko));
		// Further lock taps give plate X and then the battery, and then the lock is hidden.
		Tap ("KinkoLock");
		Assert.Equal (1, Saved (Flag.ItemPlateX));
		Tap ("KinkoLock");
		Assert.Equal (1, Saved (Flag.ItemBattery));
		Assert.False (Shown ("KinkoLock"));
	}

	[Fact]
	public void TheBooksInOrderHoldTheViewUntilPlateHIsTaken () {
		Play (1, (Flag.ItemPlateH, 0));
		Swipe (100f, 0f);
		Swipe (100f, 0f);
		// A second tap on the same book leaves upBookRank at 0.
		Tap ("BookBoxZone", "Books:4", "Books:4");
		Assert.Equal (0, ActionManager.Instance.upBookRank);
		// These sixteen book taps solve the shelf; the view then stays on BookBoxZone until plate
		// H is taken from the hollow, after which the zone tap backs out to south.
		Tap ("Books:0", "Books:5", "Books:1", "Books:3", "Books:2", "Books:5", "Books:3", "Books:8");
		Tap ("Books:4", "Books:7", "Books:5", "Books:7", "Books:6", "Books:7", "Books:7", "Books:8");
		Tap ("BookBoxZone");
		Assert.Equal ("BookBoxZone", Game.currentViewObj.name);
		Tap ("BookBoxHollow");
		Assert.Equal (1, Saved (Flag.ItemPlateH));
		Assert.False (Shown ("Books"));
		Tap ("BookBoxZone");
		Assert.Equal ("south", Game.currentViewObj.name);
	}

	[Fact]
	public void TheMagnetOpensTheMagnetBoxForPlateTAndComesBack () {
		Play (1, (Flag.ItemMagnet, 1));
		Swipe (100f, 0f);
		Swipe (100f, 0f);
		Tap ("MagnetBoxZone", "ItemMagnet", "MagnetHollow");
		// Placing the magnet sets SetMagnetHollow; the next two taps give plate T, and two more
		// take the magnet back and clear the flag.
		Assert.Equal (1, Saved (Flag.SetMagnetHollow));
		Tap ("MagnetHollow", "MagnetHollow");
		Assert.Equal (1, Saved (Flag.ItemPlateT));
		Tap ("MagnetHollow", "MagnetHollow");
		Assert.Equal (0, Saved (Flag.SetMagnetHollow));
		Assert.Equal (1, Saved (Flag.ItemMagnet));
	}

	[Fact]
	public void ThePianoMelodyDropsTheSafeKeyAndAWrongNoteStartsOver () {
		Play (1, (Flag.StatePC, 3));
		Swipe (-100f, 0f);
		Tap ("PianoZone", "PianoKeyboardZone");
		// The first run ends on key 5 instead of 4, so the puzzle stays unsolved; the full
		// thirteen-note run then solves it.
		foreach (int key in new[] { 4, 2, 2, 3, 1, 1, 0, 1, 2, 3, 4, 4, 5 }) Host.Tap ("PianoKey", key);
		Assert.Equal (0, Saved (Flag.SolvePianoPuzzle));
		foreach (int key in new[] { 4, 2, 2, 3, 1, 1, 0, 1, 2, 3, 4, 4, 4 }) Host.Tap ("PianoKey", key);
		Assert.Equal (1, Saved (Flag.SolvePianoPuzzle));
		// The safe key then drops, DropKey picks it up, and the west wall art becomes west3.
		Tap ("PianoKeyboardZone", "DropKey");
		Assert.Equal (1, Saved (Flag.ItemKeyKinko));
		Assert.Equal ("west3", Sprite ("west"));
	}

	[Fact]
	public void TheCoreAndTheRemoteInTheSafePortCallTheHelicopterThatLeavesItsKey () {
		Play (1, (Flag.StateSofa, 2), (Flag.ItemCore, 4), (Flag.SolveVolumePuzzle, 1), (Flag.ItemRemocon, 2));
		Swipe (100f, 0f);
		// Fitting the core sets its flag to 10 and moves the remote from 2 to 3.
		Tap ("KinkoZone", "KinkoPortZone", "ItemCore", "KinkoPort");
		Assert.Equal (10, Saved (Flag.ItemCore));
		Assert.Equal (3, Saved (Flag.ItemRemocon));
		// Using the remote on the port stops play for 32 seconds; afterwards the port shows
		// kinkoport6, and a tap gives the helicopter key.
		Tap ("ItemRemocon", "KinkoPort");
		Assert.Equal (GameManager.State.Stop, Game.state);
		Host.Run (32f);
		Assert.Equal (GameManager.State.Play, Game.state);
		Assert.Equal ("kinkoport6", Sprite ("KinkoPortZone"));
		Tap ("KinkoPort");
		Assert.Equal (1, Saved (Flag.ItemKeyHeri));
	}
}
