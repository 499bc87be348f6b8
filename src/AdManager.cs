/*
 * Routes ad requests either to the AdMob component on the same GameObject or to Unity Ads, and
 * turns a finished or failed rewarded video into game state changes. ShowVideo closes the
 * confirmation popup, then picks a network by a weighted random draw from the weights in the
 * shared adVideoDic. If the chosen network is not loaded, it falls back to the other one. Unity
 * Ads results come back through HandleShowResult, which calls AddVideoReward or FailedVideoReward.
 * Both read SystemManager's isChapterCommercial to tell a chapter video from a hint video, and the
 * hint path uses selectedHintNo, which must be set before the video is shown.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 広告を管理するクラス
/// </summary>
public class AdManager : SingletonMonoBehaviour<AdManager> {
	[ReadOnly]
	public int selectedHintNo;

	/// <summary>
	/// バナーを表示する
	/// </summary>
	public void ShowBanner(){
		// On iPad-sized screens the smart banner is neither shown nor hidden, so both ShowBanner
		// and HideBanner skip the AdMob call and only log.
		if (SingletonMonoBehaviour<DontDestroyManager>.Instance.isiPadSize) {
			// アスペクト比が足りないならばバナーは表示しない
			Debug.Log("アスペクト比が足りないためバナーは表示しません");
		} else {
			ShowAdMobSmartBanner ();
		}
	}

	/// <summary>
	/// バナーを非表示にする
	/// </summary>
	public void HideBanner(){
		if (SingletonMonoBehaviour<DontDestroyManager>.Instance.isiPadSize) {
			// アスペクト比が足りないならばバナーは表示しない
			Debug.Log("アスペクト比が足りないためバナーは表示しません");
		} else {
			HideAdMobSmartBanner ();
		}
	}

	/// <summary>
	/// 長方形のバナーを表示する
	/// </summary>
	public void ShowRect(){
		ShowAdMobNativeRectangle ();
	}

	/// <summary>
	/// 長方形のバナーを非表示にする
	/// </summary>
	public void HideRect(){
		HideAdMobNativeRectangle ();
	}
	/// <summary>
	/// 動画広告
	/// </summary>
	public void ShowVideo(){
		SingletonMonoBehaviour<SystemManager>.Instance.PopUpPanel (SingletonMonoBehaviour<GameManager>.Instance.confirmVideoBasePopUp, false);
		SingletonMonoBehaviour<GameManager>.Instance.isConfirmVideoPopUpOpen = false;

		// Builds cumulative weights. With adVideoDic {unityads: 3, admob: 1}, totalArray becomes
		// {3, 4} and prevTotal ends at 4. A network missing from the dictionary leaves its slot at
		// 0.
		int length = 2;
		string[] adNames = new string[] { "unityads", "admob" };
		int[] totalArray = new int[length];
		int prevTotal = 0;
		if (SingletonMonoBehaviour<DontDestroyManager>.Instance.adVideoDic != null) {
			for (int i = 0; i < length; i++) {
				if (SingletonMonoBehaviour<DontDestroyManager>.Instance.adVideoDic.ContainsKey (adNames [i])) {
					prevTotal += SingletonMonoBehaviour<DontDestroyManager>.Instance.adVideoDic [adNames [i]];
					totalArray [i] = prevTotal;
				}
			}
		}
		// A total of zero covers both a missing dictionary and all-zero weights. Unity Ads is then
		// tried directly, and ShowUnityAdsReward only logs if it is not ready.
		if (prevTotal == 0) {// 辞書が作られてないもしくは中身が0
			ShowUnityAdsReward ();
		} else if (prevTotal < 0) {
			// 広告リストが取得できていないけど無限ループは避ける
			return;
		} else {// 辞書がある
			// Random.Range with int arguments excludes the upper bound, so the draw is 1 to
			// prevTotal. With totals {3, 4}, draws 1 to 3 pick Unity Ads and a draw of 4 picks
			// AdMob.
			int randomValue = UnityEngine.Random.Range (1, prevTotal + 1);
			if (randomValue <= totalArray [0]) {// UnityAds
				// Unity動画で再生
				if (Advertisement.IsReady ("rewardedVideo")) {
					ShowUnityAdsReward ();
				} else {
					// Admobで再生する処理
					ShowAdMobRewardBasedVideo ();
				}
			} else if (randomValue <= totalArray [1]) {// Admob
				// Admobで再生する処理
				if (GetComponent<AdMob> ().isLoadedVideo) {
					ShowAdMobRewardBasedVideo ();
				} else {
					// Unity動画で再生
					ShowUnityAdsReward ();
				}
			}
		}
	}

	/// <summary>
	/// 動画広告の準備が出来ているかどうか
	/// </summary>
	public bool IsReadyVideo(){
		// True when either network has a rewarded video ready, matching the two sources ShowVideo
		// can fall back between.
		bool isReady = false;

		// Unityが用意できている
		if (Advertisement.IsReady ("rewardedVideo")) {
			isReady = true;
		}
		// Admobが用意できている
		if (GetComponent<AdMob> ().isLoadedVideo) {
			isReady = true;
		}

		return isReady;
	}

	/// <summary>
	/// 動画を見終わったときの（報酬の）処理
	/// </summary>
	public void AddVideoReward(){

		Debug.Log ("isChapterCommercialは" + SingletonMonoBehaviour<SystemManager>.Instance.isChapterCommercial);
		// The flag is cleared after use, so the next video is treated as a hint video.
		if (SingletonMonoBehaviour<SystemManager>.Instance.isChapterCommercial) {
			Debug.Log ("動画終了　チャプター２へ進むボタン表示");
			SingletonMonoBehaviour<GameManager>.Instance.btnNextChapter.SetActive (true);
			SingletonMonoBehaviour<SystemManager>.Instance.isChapterCommercial = false;
		} else {
			// Marks the hint at selectedHintNo as unlocked in the saved array, then refreshes the
			// hint book colors so the change shows at once.
			Debug.Log ("動画終了　ヒントカードを解放");
			// ヒントカードを解放する
			PlayerPrefsEx.ExchangeIntArray ("Hint", selectedHintNo, 1);
			// ヒント帳の色を変更する
			SingletonMonoBehaviour<GameManager>.Instance.UpdateCollectionColor ();
		}
	}

	/// <summary>
	/// 動画再生失敗時
	/// </summary>
	public void FailedVideoReward(){
		// A failed chapter video still starts chapter 2, so the player can go on. A failed hint
		// video grants nothing and changes no state.
		if(SingletonMonoBehaviour<SystemManager>.Instance.isChapterCommercial){
			Debug.Log ("動画失敗　チャプターへ");
			SingletonMonoBehaviour<DataManager>.Instance.StartGame (2);
			SingletonMonoBehaviour<SystemManager>.Instance.isChapterCommercial = false;
		}
	}

	public void ShowUnityAdsReward() {// Watch ADVideo
		if (Advertisement.IsReady ("rewardedVideo")) {
			// The outcome arrives in HandleShowResult after the ad closes; the reward is applied
			// there, not here.
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		} else {
			Debug.Log ("UnityAdsが準備できていません");
		}
	}

	/// <summary>
	/// 広告視聴の結果
	/// </summary>
	private void HandleShowResult (ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("UnityAds視聴完了");
			AddVideoReward ();
			break;
		// A skipped video gives no reward and, unlike a failure, does not start chapter 2.
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			FailedVideoReward ();
			break;
		}
	}

	public void ShowAdMobSmartBanner(){
		GetComponent<AdMob> ().ShowSmartBanner ();
	}
	public void HideAdMobSmartBanner(){
		GetComponent<AdMob> ().HideSmartBanner ();
	}
	public void ShowAdMobNativeRectangle(){
		GetComponent<AdMob> ().ShowNativeRectangle ();
	}
	public void HideAdMobNativeRectangle(){
		GetComponent<AdMob> ().HideNativeRectangle ();
	}
	public void ShowAdMobInters(){
		GetComponent<AdMob> ().ShowInterstitial ();
	}
	public void ShowAdMobRewardBasedVideo(){
		GetComponent<AdMob> ().ShowRewardBasedVideo ();
	}
}

/// <summary>
/// Holds one string per platform and is marked serializable so Unity can show and save it in the
/// Inspector.
/// </summary>
[System.Serializable]
public class ID {
	public string iOS;
	public string android;
}
