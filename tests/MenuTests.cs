/*
 * Covers the end of chapter 1, hints unlocked by a reward video, the banner, and the choice
 * between video networks. FinishChapter1 starts from a save holding the door key at 10 and walks
 * through the door and up the stairs to the completion screen. The video tests set
 * Advertisement.result, Advertisement.isReady and the AdMob fields before tapping, and those
 * values decide whether a reward is given.
 */
using System.Collections.Generic;
using EngineHost;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The end of chapter 1, hints and ads.
/// </summary>
public class MenuTests : GameTest {
	/// <summary>
	/// Two right swipes face the door, and the door takes two taps once zoomed; each 2-second run
	/// lets the scene change finish before the next tap.
	/// </summary>
	static void FinishChapter1 () {
		Play (1, (Flag.ItemKeyDoor, 10));
		Swipe (100f, 0f);
		Swipe (100f, 0f);
		Tap ("DoorZone", "Door", "Door");
		Host.Run (2f);
		Tap ("StairTo2F");
		Host.Run (2f);
	}

	[Fact]
	public void AfterChapter1TheVideoShowsTheNextChapterButtonWhichStartsChapter2 () {
		FinishChapter1 ();
		Assert.Equal ("COMPLETE", Host.Find ("completeText").GetComponent<Text> ().text);
		Tap ("btnChapterVideo");
		// After a watched video the commercial flag is off, so the next chapter button is what
		// moves on to chapter 2.
		Assert.False (SystemManager.Instance.isChapterCommercial);
		Tap ("btnNextChapter");
		Host.Run (3f);
		Assert.Equal (2, Saved (Flag.PlayingChapter));
		Assert.Equal ("START", Host.Find ("completeText").GetComponent<Text> ().text);
	}

	[Fact]
	public void AFailedChapterVideoGoesStraightToChapter2 () {
		FinishChapter1 ();
		// With a failed result the next chapter button is not shown, and chapter 2 still starts
		// after the wait.
		Advertisement.result = ShowResult.Failed;
		Tap ("btnChapterVideo");
		Assert.False (Shown ("btnNextChapter"));
		Host.Run (3f);
		Assert.Equal (2, Saved (Flag.PlayingChapter));
	}

	[Fact]
	public void AHintIsUnlockedByAVideoThenShownAndItsCardRecoloured () {
		Play (1, (Flag.ItemScrapPaper, 1));
		Tap ("btnHint");
		// With only the scrap paper held, the hint button picks hint 2.
		Assert.Equal (2, AdManager.Instance.selectedHintNo);
		Tap ("btnWatchVideo");
		Assert.False (Shown ("confirmVideoBasePopUp"));
		// Once the video pays out, slot 2 of the saved hint array is 1 and the confirm popup is
		// gone.
		Assert.Equal (1, PlayerPrefsEx.GetIntArray (Flag.Hint) [2]);
		Tap ("btnHint");
		Assert.Equal ("hint2", Sprite ("unitHint"));
		Tap ("btnMenu");
		Assert.False (Shown ("unitHint"));
		Tap ("btnMenu");
		// The card of an unlocked hint is white, and a locked one is gray.
		Assert.Equal (Color.white, Host.Find ("hintCard2").GetComponent<Image> ().color);
		Assert.Equal (Color.gray, Host.Find ("hintCard1").GetComponent<Image> ().color);
		// The menu button toggles, so it must close the menu again before a zone tap reaches the
		// room.
		Tap ("btnMenu", "PcZone");
		Assert.Equal ("PcZone", Game.currentViewObj.name);
	}

	[Fact]
	public void ATextHintIsShownInTheMenu () {
		Play (1, (Flag.ItemScrapPaper, 0));
		// Sets index 1 of the saved hint array to 1; with the paper at 0 the hint button then
		// opens that hint as text.
		PlayerPrefsEx.ExchangeIntArray (Flag.Hint, 1, 1);
		Tap ("btnHint");
		Assert.Equal ("Look into the\nright side of the sofa", Host.Find ("HintText").GetComponent<Text> ().text);
	}

	[Fact]
	public void TheBannerShowsInBothChaptersButNotOnIPadLikeScreens () {
		Play (1, (Flag.ItemCord, 0));
		Assert.True (AdManager.Instance.GetComponent<AdMob> ().isBannerShown);
		Play (2);
		Assert.True (AdManager.Instance.GetComponent<AdMob> ().isBannerShown);

		// Starts by hand rather than through Play, so the iPad-size flag is set before StartGame
		// and Main load.
		Host.Start ("Title");
		DontDestroyManager.Instance.isiPadSize = true;
		DataManager.Instance.StartGame (2);
		Host.Run (2f);
		Assert.False (AdManager.Instance.GetComponent<AdMob> ().isBannerShown);
	}

	[Theory]
	[InlineData (0, 0, true, false, true)]
	[InlineData (1, 0, false, false, true)]
	[InlineData (0, 1, false, true, true)]
	[InlineData (0, 1, false, false, false)]
	[InlineData (-1, 0, true, true, false)]
	public void ShowVideoPicksANetworkByWeightAndFallsBackToTheOther (int unityWeight, int admobWeight, bool unityReady, bool admobLoaded, bool rewarded) {
		Play (1, (Flag.ItemCord, 0));
		// An all-zero row keeps the default weight dictionary; any other row replaces it with the
		// given weights.
		if (unityWeight != 0 || admobWeight != 0) {
			DontDestroyManager.Instance.adVideoDic = new Dictionary<string, int> { { "unityads", unityWeight }, { "admob", admobWeight } };
		}
		Advertisement.isReady = unityReady;
		AdManager.Instance.GetComponent<AdMob> ().isLoadedVideo = admobLoaded;
		Assert.Equal (unityReady || admobLoaded, AdManager.Instance.IsReadyVideo ());
		Tap ("btnHint");
		Tap ("btnWatchVideo");
		Assert.False (Shown ("confirmVideoBasePopUp"));
		// The reward lands in slot 1; for example the row 0, 1, false, true expects it because
		// AdMob is loaded, while 0, 1, false, false expects none.
		Assert.Equal (rewarded ? 1 : 0, PlayerPrefsEx.GetIntArray (Flag.Hint) [1]);
	}
}
