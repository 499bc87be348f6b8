/*
 * Keeps the game's save data in PlayerPrefs and prepares the save for a chapter before loading the
 * Main scene. Awake seeds the hint collection array and the language on first run, and the string
 * indexer gives int access to any key, with 0 as the default. StartGame wipes progress, writes the
 * chapter's starting values, fills in missing flag arrays, fades to black and then loads the
 * scene. GetHintNo reads progress keys to pick the hint for the current stage, and GetHintText
 * turns that number into text. The constant classes below name the tags, zone objects, item
 * numbers and PlayerPrefs keys.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using SocialConnector;

/// <summary>
/// アプリケーションのセーブデータを管理するクラス。DB接続もここで行う。
/// </summary>
public class DataManager : SingletonMonoBehaviour<DataManager> {
	/// <summary>
	/// These addresses are excluded from serialization, so the values written here are used, not
	/// any saved with the scene.
	/// </summary>
	[System.NonSerialized]
	public string url_walkthrough = "https://escape-studio.example/cubicroom3/walkthrough";
	[System.NonSerialized]
	public string url_topBanner = "https://escape-studio.example/cubicroom/top_banner";
	[System.NonSerialized]
	public string url_iconBanner = "https://escape-studio.example/cubicroom/icon_banner";

	/// <summary>
	/// Only missing keys are written, so the hint collection and language stored earlier are kept
	/// across launches.
	/// </summary>
	void Awake(){
		// 収集状態を保存
		if (!PlayerPrefs.HasKey("Hint")) {
			// The collection starts with 18 slots, all 0, meaning no hint is unlocked yet.
			// AdManager sets a slot to 1 when a hint video finishes.
			int[] collection = new int[18];
			PlayerPrefsEx.SetIntArray ("Hint", collection);
		}
		// 言語
		if (!PlayerPrefs.HasKey ("Language")) {
			// 言語をシステム言語から選択して初期化
			SystemLanguage sysLang = Application.systemLanguage;
			// Any system language other than Japanese falls back to English.
			if (sysLang == SystemLanguage.Japanese) {
				// 日本語
				PlayerPrefs.SetString ("Language", "JP");
			} else {
				PlayerPrefs.SetString ("Language", "EN");
			}
		}
	}

	/// <summary>
	/// ローカルにint型パラメータを保存するインデクサ
	/// 番号ではなく、セーブのときに設定したキー値（PlayerPrefsで設定する際のキー）で参照
	/// </summary>
	/// <param name="key">セーブのキー値。例「ClearFlag」.</param>
	public int this[string key]
	{
		get
		{
			// Reading a missing key stores 0 under it, so a read also creates the key, and later
			// HasKey checks on it return true.
			if (!PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.SetInt(key, 0);
			}
			return PlayerPrefs.GetInt(key);
		}
		set
		{
			// The setter only writes to PlayerPrefs; no PlayerPrefs.Save call is made here.
			PlayerPrefs.SetInt(key, value);
		}
	}

	/// <summary>
	/// ゲームを開始する
	/// </summary>
	/// <param name="_chapter">チャプター番号</param>
	public void StartGame(int _chapter){
		// The work runs as a coroutine so it can wait 1.5 seconds after starting the fade before
		// the scene loads.
		StartCoroutine (StartGameCoroutine (_chapter));
	}

	private IEnumerator StartGameCoroutine(int _chapter){
		SingletonMonoBehaviour<WebViewManager>.Instance.CloseBannerView();
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager>.Instance.SE_Get);
		// A chapter number other than 1 or 2 leaves existing progress untouched, and only the
		// missing flag arrays are filled in before loading.
		switch (_chapter) {
		case 1:
			// Wipes all progress except language, hint collection and cleared chapter before
			// setting the chapter. A new game starts at chapter 0, the tutorial manual, which
			// then moves on to chapter 1.
			DeleteAllData ();
			SingletonMonoBehaviour<DataManager>.Instance ["PlayingChapter"] = 0;
			break;
		case 2:
			// チャプター2開始時の状態を設定
			DeleteAllData();
			// Rebuilds the save as it stands at the start of chapter 2, right after the wipe. With
			// these values GetHintNo passes every test up to hint 8: ItemScrapPaper is 10, StatePC
			// is 3, SolvePianoPuzzle is 1, ItemKeyKinko and both plates are 10, and StateSofa is
			// 2. It first stops at hint 9 because ItemRemocon is 0.
			SingletonMonoBehaviour<DataManager>.Instance ["ItemBattery"] = 1;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemCord"] = 10;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemCore"] = 0;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemKeyDoor"] = 10;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemKeyHeri"] = 0;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemKeyKinko"] = 10;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemMagnet"] = 10;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemManual"] = 2;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemMusicScore"] = 0;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemPlateT"] = 10;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemPlateH"] = 10;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemPlateX"] = 10;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemRemocon"] = 0;
			SingletonMonoBehaviour<DataManager>.Instance ["ItemScrapPaper"] = 10;
			// All four sofa hollows are stored, by item number, as already holding the T, H and X
			// plates and the magnet.
			PlayerPrefsEx.SetIntArray("SetSofaHollows", new int[]{ Number.PlateT, Number.PlateH, Number.PlateX, Number.Magnet, });
			SingletonMonoBehaviour<DataManager>.Instance ["SetMagnetHollow"] = 0;
			SingletonMonoBehaviour<DataManager>.Instance ["SolvePianoPuzzle"] = 1;
			SingletonMonoBehaviour<DataManager>.Instance ["SolveVolumePuzzle"] = 0;
			SingletonMonoBehaviour<DataManager>.Instance ["SolveBoxPuzzle"] = 0;
			SingletonMonoBehaviour<DataManager>.Instance ["IsChapter2Start"] = 0;
			SingletonMonoBehaviour<DataManager>.Instance ["StatePC"] = 3;
			SingletonMonoBehaviour<DataManager>.Instance ["StateSofa"] = 2;
			SingletonMonoBehaviour<DataManager>.Instance ["PlayingChapter"] = 2;
			break;
		default:
			break;
		}

		// Flagの初期化
		if (!PlayerPrefs.HasKey ("SetSofaHollows")) {
			// The wipe removes these arrays, so chapter 1 gets all-zero arrays here (4 hollow
			// slots, 3 core part slots). Chapter 2 has already written SetSofaHollows and keeps
			// it.
			PlayerPrefsEx.SetIntArray ("SetSofaHollows", new int[4]);
		}
		if (!PlayerPrefs.HasKey ("SetCoreParts")) {
			PlayerPrefsEx.SetIntArray ("SetCoreParts", new int[3]);
		}
		// The fade runs as its own coroutine. The scene loads 1.5 seconds after the fade starts,
		// whether or not the fade has finished by then.
		StartCoroutine (SystemManager.FadeCanvasGroup (SingletonMonoBehaviour<SystemManager>.Instance.blackScreen.GetComponent<CanvasGroup> (), 0.0f, 1.0f, true));
		yield return new WaitForSeconds (1.5f);
		SceneManager.LoadScene ("Main");
	}

	/// <summary>
	/// Delete all data.
	/// </summary>
	public void DeleteAllData(){
		// 言語、収集状態、クリア状態を保持
		string language = PlayerPrefs.GetString("Language");
		string hint = PlayerPrefs.GetString("Hint");
		int clear = PlayerPrefs.GetInt("ClearChapter");
		// DeleteAll removes every key, so the three values read above are written straight back.
		// Everything else, including PlayingChapter and the flag arrays, is gone afterwards.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("Language", language);
		PlayerPrefs.SetString("Hint", hint);
		PlayerPrefs.SetInt ("ClearChapter", clear);
	}

	/// <summary>
	/// シェアボタンを押したときのイベント
	/// </summary>
	public void Share()	{
		// Shares a fixed message, link and image path. The work runs as a coroutine because the
		// image has to be loaded first.
		StartCoroutine (Share ("脱出ゲーム「CUBIC ROOM3」脱出成功！", "https://goo.gl/wc1tEj", Application.streamingAssetsPath + "/escape.jpg"));
	}

	/// <summary>
	/// The image is read through WWW because streamingAssetsPath may point inside the app package;
	/// copying it to temporaryCachePath gives the share call a plain file path. If it can't be
	/// read, the text and url are shared without an image.
	/// </summary>
	private IEnumerator Share(string text, string url, string streamAssetsImagePath){
		WWW www = new WWW (streamAssetsImagePath);
		yield return www;
		string imagePath = Application.temporaryCachePath + "/escape.jpg";
		if (string.IsNullOrEmpty (www.error)) {
			System.IO.File.WriteAllBytes (imagePath, www.bytes);
		} else {
			imagePath = null;
		}
		www.Dispose ();
		SocialConnector.SocialConnector.Share (text, url, imagePath);
	}

	/// <summary>
	/// Checks progress in puzzle order and returns the number of the first unmet step, from 1 to
	/// 15. For example, with ItemScrapPaper 5, StatePC 2, SolvePianoPuzzle 1 and ItemKeyKinko 1,
	/// the fourth test matches and 4 is returned. Each read goes through the indexer, so any
	/// missing key is created with 0.
	/// </summary>
	public int GetHintNo(){
		// ヒントの種類を決める
		int no = 1;
		if (SingletonMonoBehaviour<DataManager>.Instance ["ItemScrapPaper"] == 0) {
			no = 1;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["StatePC"] <= 1) {
			no = 2;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["SolvePianoPuzzle"] == 0) {
			no = 3;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["ItemKeyKinko"] <= 1) {
			no = 4;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["ItemPlateH"] == 0) {
			no = 5;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["ItemPlateT"] == 0) {
			no = 6;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["StateSofa"] == 0) {
			no = 7;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["StateSofa"] == 1) {
			no = 8;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["ItemRemocon"] == 0) {
			no = 9;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["ItemMusicScore"] == 0) {
			no = 10;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["SolveVolumePuzzle"] == 0) {
			no = 11;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["StatePC"] <= 3) {
			no = 12;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["SolveBoxPuzzle"] == 0) {
			no = 13;
		} else if (SingletonMonoBehaviour<DataManager>.Instance ["ItemCore"] <= 1) {
			no = 14;
		} else {
			no = 15;
		}
		return no;
	}

	/// <summary>
	/// Each call to StringLocalizeText is given the English text first and the Japanese text
	/// second. Numbers 2, 5, 6, 8, 10 and 11 return the marker "img" instead of text, and any
	/// number outside 1 to 15 returns an empty string.
	/// </summary>
	public string GetHintText(int no){
		string returnText = string.Empty;
		switch (no) {
		case 1:
			returnText = SingletonMonoBehaviour<SystemManager>.Instance.StringLocalizeText ("Look into the\nright side of the sofa", "暗号のかけらは\nその肘掛けに");
			break;
		case 2:
			returnText = "img";
			break;
		case 3:
			returnText = SingletonMonoBehaviour<SystemManager>.Instance.StringLocalizeText ("Play the melody.", "蝶の旋律を奏でよ");
			break;
		case 4:
			returnText = SingletonMonoBehaviour<SystemManager>.Instance.StringLocalizeText ("Search a white key.", "白の棺に眠る");
			break;
		case 5:
			returnText = "img";
			break;
		case 6:
			returnText = "img";
			break;
		case 7:
			returnText = SingletonMonoBehaviour<SystemManager>.Instance.StringLocalizeText ("Search an electric battery.", "手にしたものの\n姿形に惑わされるな");
			break;
		case 8:
			returnText = "img";
			break;
		case 9:
			returnText = SingletonMonoBehaviour<SystemManager>.Instance.StringLocalizeText ("Red birds hold a item\nin his mouth.", "深紅の鳥の\nくちばしを探れ");
			break;
		case 10:
			returnText = "img";
			break;
		case 11:
			returnText = "img";
			break;
		case 12:
			returnText = SingletonMonoBehaviour<SystemManager>.Instance.StringLocalizeText ("Combine words.", "言葉を繋ぎ\n●のリズムで");
			break;
		case 13:
			returnText = SingletonMonoBehaviour<SystemManager>.Instance.StringLocalizeText ("Change musical notes\ninto words.", "音の並びは\n言葉に変わる");
			break;
		case 14:
			returnText = SingletonMonoBehaviour<SystemManager>.Instance.StringLocalizeText ("Regain your items.", "手放したものを\n取り戻せ");
			break;
		case 15:
			returnText = SingletonMonoBehaviour<SystemManager>.Instance.StringLocalizeText ("Put radio control\non the cash box.", "深紅の小鳥を\n祭壇に捧げよ");
			break;
		default:
			break;
		}
		return returnText;
	}
}

/// <summary>
/// 数値系の定数定義
/// </summary>
public class Value{
	/// <summary>
	/// Hint matches the 15 numbers GetHintNo can return, and Item matches the 14 item numbers in
	/// Number.
	/// </summary>
	public const int Hint = 15;
	public const int Item = 14;

}

/// <summary>
/// タグの種類
/// </summary>
public class Tag{
	/// <summary>
	/// Keeping the tag strings here means each one is spelled in only one place.
	/// </summary>
	public const string Item = "Item";
	public const string Flick = "Flick";
	public const string Zoom = "Zoom";
	public const string Action = "Action";
	public const string UI = "UI";
	public const string ItemAction = "ItemAction";
	public const string Image = "Image";
	public const string Edge = "Edge";
}

/// <summary>
/// 各ゾーンの名前
/// </summary>
public class Name{
	// ズームゾーン--------------------
	// パソコン
	public const string PcZone = "PcZone";
	public const string ConcentZone = "ConcentZone";
	public const string DrawerZone = "DrawerZone";
	public const string PoleLightZone = "PoleLightZone";
	public const string PcFrontZone = "PcFrontZone";
	public const string PcLeftZone = "PcLeftZone";
	public const string PcRightZone = "PcRightZone";
	// ソファ
	public const string SofaZone = "SofaZone";
	public const string KinkoZone = "KinkoZone";
	public const string WindowZone = "WindowZone";
	public const string SofaLeftBoxZone = "SofaLeftBoxZone";
	public const string SofaRightBoxZone = "SofaRightBoxZone";
	public const string KinkoPortZone = "KinkoPortZone";
	public const string DoorZone = "DoorZone";
	public const string BookBoxZone = "BookBoxZone";
	public const string MagnetBoxZone = "MagnetBoxZone";
	public const string DoorLockZone = "DoorLockZone";
	// ピアノ
	public const string PianoZone = "PianoZone";
	public const string MusicStandZone = "MusicStandZone";
	public const string PianoKeyboardZone = "PianoKeyboardZone";
	public const string StairZone = "StairZone";
	public const string StairTo1F = "StairTo1F";
	public const string StairTo2F = "StairTo2F";

	// アクションゾーン---------------
	public const string Screen = "Screen";
	public const string MusicFile = "MusicFile";
	public const string KeyboardKeys = "KeyboardKeys";
	public const string PaperFile = "PaperFile";
	public const string PowerPort = "PowerPort";
	public const string PowerBtn = "PowerBtn";
	public const string ConcentPort = "ConcentPort";
	public const string DrawerTop = "DrawerTop";
	public const string DrawerBottom = "DrawerBottom";
	public const string Magnet = "Magnet";
	public const string SofaPaper = "SofaPaper";
	public const string PieceHollows = "PieceHollows";// ピース + くぼみ
	public const string SofaKey = "SofaKey"; 
	public const string KinkoLock = "KinkoLock";
	public const string Cord = "Cord";
	public const string KinkoPort = "KinkoPort";
	public const string Door = "Door";
	public const string DoorLock = "DoorLock";
	public const string BookBoxHollow = "BookBoxHollow";
	public const string Books = "Books";
	public const string MagnetHollow = "MagnetHollow";
	public const string PieceH = "PieceH";
	public const string PianoKey = "PianoKey";

	// ヘリ-------------------------
	public const string DropKey = "DropKey";
	public const string UnderCockpitZone = "UnderCockpitZone";
	public const string CockpitZone = "CockpitZone";
	public const string HeliFrontZone = "HeliFrontZone";
	public const string ControlPanelLeftZone = "ControlPanelLeftZone";
	public const string ControlPanelRightZone = "ControlPanelRightZone";
	public const string HeliBackZone = "HeliBackZone";
	public const string VolumeSwitchZone = "VolumeSwitchZone";
	public const string EnterStairZone = "EnterStairZone";
	public const string UnderPortZone = "UnderPortZone";
	public const string BtnBoxZone = "BtnBoxZone";
	public const string Remocon = "Remocon";
	public const string BtnBox = "BtnBox";
	public const string Numberbtns = "Numberbtns";
	public const string VolumeSwitch = "VolumeSwitch";
	public const string EnterStair = "EnterStair";
	public const string HeriPaper = "HeriPaper";
	public const string ControlPanelLock = "ControlPanelLock";
	public const string EscapeSwitch = "EscapeSwitch";
	public const string TouchItemBattery = "TouchItemBattery";
}

/// <summary>
/// アイテムの名前
/// </summary>
public class Number{
	/// <summary>
	/// Item numbers start at 1, leaving 0 unused. StartGame stores PlateT, PlateH, PlateX and
	/// Magnet by these numbers in SetSofaHollows.
	/// </summary>
	public const int Manual = 1;
	public const int ScrapPaper = 2;
	public const int Magnet = 3;
	public const int Cord = 4;
	public const int PlateT = 5;
	public const int PlateH = 6;
	public const int PlateX = 7;
	public const int Core = 8;
	public const int KeyKinko = 9;
	public const int KeyDoor = 10;
	public const int KeyHeri = 11;
	public const int Remocon = 12;
	public const int Battery = 13;
	public const int MusicScore = 14;
}

/// <summary>
/// Playerprefsのキー値の定数定義
/// </summary>
public class Flag {
	/// <summary>
	/// These values are the PlayerPrefs keys that DataManager writes as string literals, so
	/// renaming a key here also needs the same change there.
	/// </summary>
	public const string Language = "Language";
	public const string PlayingChapter = "PlayingChapter";
	public const string ClearChapter = "ClearChapter";
	public const string Hint = "Hint";
	// アイテム
	public const string ItemManual = "ItemManual";
	public const string ItemScrapPaper = "ItemScrapPaper";
	public const string ItemMagnet = "ItemMagnet";
	public const string ItemCord = "ItemCord";
	public const string ItemPlateT = "ItemPlateT";
	public const string ItemPlateH = "ItemPlateH";
	public const string ItemPlateX = "ItemPlateX";
	public const string ItemCore = "ItemCore";
	public const string ItemKeyKinko = "ItemKeyKinko";
	public const string ItemKeyDoor = "ItemKeyDoor";
	public const string ItemKeyHeri = "ItemKeyHeri";
	public const string ItemRemocon = "ItemRemocon";
	public const string ItemBattery = "ItemBattery";
	public const string ItemMusicScore = "ItemMusicScore";
	// Puzzle
	public const string SetMagnetHollow = "SetMagnetHollow";
	public const string SolvePianoPuzzle = "SolvePianoPuzzle";
	public const string SolveVolumePuzzle = "SolveVolumePuzzle";
	public const string SolveBoxPuzzle = "SolveBoxPuzzle";
	// 謎の状態
	public const string StatePC = "StatePC";
	public const string StateSofa = "StateSofa";
	// フラグ
	public const string IsChapter2Start = "IsChapter2Start";
	public const string SetSofaHollows = "SetSofaHollows";
	public const string SetCoreParts = "SetCoreParts";
}
