/*
 * Plays items from the inventory bar. A first tap selects an item, tinting its bar image and
 * setting ActionManager.choiceNo, and a second tap zooms it. Tapping another item and then the
 * zoomed one combines them. Each test seeds item flags through Play, so no room puzzle has to be
 * solved first, then checks saved flags and sprite names.
 */
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Selecting, zooming and using items on the zoomed one.
/// </summary>
public class ItemTests : GameTest {
	[Fact]
	public void AZoomedManualTurnsItsPagesAndTakesThePaperOnPage5 () {
		Play (1, (Flag.ItemManual, 1), (Flag.ItemScrapPaper, 1));
		Tap ("ItemManual");
		Assert.Equal (Number.Manual, ActionManager.Instance.choiceNo);
		Assert.NotEqual (Color.white, Host.Find ("ItemManual").GetComponent<Image> ().color);
		Tap ("ItemManual");
		Assert.Equal (1, ActionManager.Instance.searchNo);
		// The product reads in pixels: 300 here means a local scale of exactly 1, since 1 × 600 /
		// 2 = 300.
		Assert.Equal (300f, Host.Find ("ItemManual").transform.localScale.x * 600f / 2f);
		// Five left swipes page the zoomed manual forward to page 5, and the sprite name carries
		// the page number and an OFF/ON state.
		for (int i = 0; i < 5; i++) Swipe (-100f, 0f);
		Assert.Equal ("ItemManual5_OFF", Sprite ("ItemManual"));
		// Using the paper on page 5 puts the manual flag at 2, the paper flag at 10 and the page
		// at ON, and clears the selection.
		Tap ("ItemScrapPaper", "ItemManual");
		Assert.Equal (2, Saved (Flag.ItemManual));
		Assert.Equal (10, Saved (Flag.ItemScrapPaper));
		Assert.Equal ("ItemManual5_ON", Sprite ("ItemManual"));
		Assert.Equal (0, ActionManager.Instance.choiceNo);

		// A tap at (160, 20) leaves the zoom; afterwards a swipe must not change the manual's
		// page-5 ON sprite.
		Host.Tap (new Vector2 (160f, 20f));
		Assert.Equal (0, ActionManager.Instance.searchNo);
		Assert.Equal ("north", Game.currentViewObj.name);
		Swipe (-100f, 0f);
		Assert.Equal ("ItemManual5_ON", Sprite ("ItemManual"));
	}

	[Fact]
	public void TheBatteryGoesIntoTheBackOfTheFlippedRemote () {
		Play (2, (Flag.IsChapter2Start, 1), (Flag.ItemRemocon, 1));
		// After these four taps the zoomed remote shows its back; the next tap fits the battery,
		// putting the remote flag at 2 and the battery flag at 10.
		Tap ("ItemRemocon", "ItemRemocon", "ItemBattery", "ItemRemocon");
		Assert.Equal ("ItemRemoconBack1", Sprite ("ItemRemocon"));
		Tap ("ItemRemocon");
		Assert.Equal (2, Saved (Flag.ItemRemocon));
		Assert.Equal (10, Saved (Flag.ItemBattery));
		Assert.Equal ("ItemRemoconBack2", Sprite ("ItemRemocon"));
	}

	[Fact]
	public void PlatesFitIntoTheCoreOneByOne () {
		Play (2, (Flag.IsChapter2Start, 1), (Flag.ItemCore, 1), (Flag.ItemPlateT, 1), (Flag.ItemPlateH, 1), (Flag.ItemPlateX, 1));
		Tap ("ItemCore", "ItemCore", "ItemPlateT", "ItemCore");
		Assert.Equal ("ItemCore2_5", Sprite ("ItemCore"));
		Tap ("ItemPlateH", "ItemCore");
		Assert.Equal ("ItemCore3_11", Sprite ("ItemCore"));
		Tap ("ItemPlateX", "ItemCore");
		Assert.Equal (4, Saved (Flag.ItemCore));
		// Each fitted plate adds its part number to the saved int array, so fitting T, H and X in
		// that order gives 5, 6, 7.
		Assert.Equal (new[] { 5, 6, 7 }, PlayerPrefsEx.GetIntArray (Flag.SetCoreParts));
		Assert.Equal (10, Saved (Flag.ItemPlateX));
	}

	[Fact]
	public void KeysGoThroughTheirStagesAndTheScoreTurnsOver () {
		Play (2, (Flag.IsChapter2Start, 1), (Flag.ItemKeyHeri, 1), (Flag.ItemMusicScore, 1));
		Tap ("ItemKeyHeri", "ItemKeyHeri", "ItemKeyHeri");
		Assert.Equal (2, Saved (Flag.ItemKeyHeri));
		Assert.Equal ("ItemKeyHeri2", Sprite ("ItemKeyHeri"));
		// Leaves the key's zoom before the score is selected and zoomed.
		Host.Tap (new Vector2 (160f, 20f));
		Tap ("ItemMusicScore", "ItemMusicScore", "ItemMusicScore");
		Assert.Equal (2, Saved (Flag.ItemMusicScore));
		Tap ("ItemMusicScore");
		Assert.Equal ("ItemMusicScore1", Sprite ("ItemMusicScore"));
	}
}
