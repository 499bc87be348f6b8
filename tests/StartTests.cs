/*
 * Checks how a game starts and resumes. A save file given to Host.Start carries flags across a
 * restart of Main. A new chapter 1 game opens on the manual over a blurred camera, and chapter 2
 * plays its intro only once.
 */
using System.IO;
using EngineHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// Starting, continuing and the saved data.
/// </summary>
public class StartTests : GameTest {
	[Fact]
	public void QuittingAndStartingAgainBringsBackTheRoomWallArtAndInventory () {
		string file = Path.GetTempFileName ();
		Host.Start ("Title", file);
		DataManager.Instance.StartGame (1);
		// PlayingChapter is set by hand so chapter 1 skips the tutorial, as Play does when
		// progress is given.
		DataManager.Instance [Flag.PlayingChapter] = 1;
		DataManager.Instance [Flag.ItemCord] = 10;
		DataManager.Instance [Flag.StatePC] = 2;
		Host.Run (2f);
		Swipe (100f, 0f);
		Tap ("SofaZone", "SofaPaper");

		// Restarting Main with the same file must restore the wall art, the scrap paper taken from
		// the sofa, and the sofa's sprite.
		Host.Start ("Main", file);
		Host.Run (0.5f);
		File.Delete (file);
		Assert.Equal ("north4", Sprite ("north"));
		Assert.Equal ("ItemScrapPaper1", Sprite ("ItemScrapPaper"));
		Swipe (100f, 0f);
		Tap ("SofaZone");
		Assert.Equal ("sofa2", Sprite ("SofaZone"));
	}

	[Fact]
	public void ANewGameShowsTheManualOverABlurredViewUntilTheMenuButtonClosesIt () {
		Play (1);
		Assert.Equal (GameManager.State.Manual, Game.state);
		Assert.True (Camera.main.GetComponent<Blur> ().enabled);
		Assert.True (Shown ("unitManual"));
		// While the manual is shown, a zone tap leaves the view on north.
		Tap ("PcZone");
		Assert.Equal ("north", Game.currentViewObj.name);

		Tap ("btnMenu");
		Assert.Equal (GameManager.State.Play, Game.state);
		Assert.False (Camera.main.GetComponent<Blur> ().enabled);
		Assert.Equal (1, Saved (Flag.PlayingChapter));
		Tap ("PcZone");
		Assert.Equal ("PcZone", Game.currentViewObj.name);
	}

	[Fact]
	public void Chapter2PlaysItsIntroOnceThenTheStairsLeadToTheSecondRoom () {
		Play (2);
		Host.Run (3f);
		Assert.Equal ("kaidan", Sprite ("view0"));
		// The intro sets ClearChapter to 1.
		Assert.Equal (1, Saved (Flag.ClearChapter));
		Tap ("StairTo2F");
		Host.Run (2f);
		Assert.Equal ("2north", Sprite ("north"));
		Assert.Equal ("north", Game.currentViewObj.name);

		// Reloading Main after the intro opens the second room directly, without view0.
		SceneManager.LoadScene ("Main");
		Host.Run (0.5f);
		Assert.False (Shown ("view0"));
		Assert.True (Shown ("UnderCockpitZone"));
	}
}
