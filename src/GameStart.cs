/*
 * Builds the game's objects in code instead of loading them from scene files. Boot runs once
 * before the first scene loads: it makes a Managers object kept across loads, fills SoundManager's
 * clips from Resources, makes the black screen, and hooks sceneLoaded so each load of Main calls
 * BuildMain. BuildMain makes the camera, the event system, the three Main managers on one object
 * and the whole canvas tree, and stores each object in the manager field that later code reads.
 * Node, Panel, Button and Label each build on the one before, placing objects in pixels from the
 * parent's centre.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// 起動処理。常駐マネージャを作り、Main シーンのオブジェクトを組み立てて繋ぐ（シーンファイルの代わり）
/// 位置と大きさはピクセル、親の中心から
/// </summary>
public static class GameStart {
	[RuntimeInitializeOnLoadMethod]
	static void Boot () {
		GameObject managers = new GameObject ("Managers");
		Object.DontDestroyOnLoad (managers);
		managers.AddComponent<DataManager> ();
		SoundManager sound = managers.AddComponent<SoundManager> ();
		sound.audioBGM = managers.AddComponent<AudioSource> ();
		sound.audioSE = managers.AddComponent<AudioSource> ();
		// Every public AudioClip field gets the clip of its own name from Resources/Sounds;
		// SE_Tone is an array, not an AudioClip, so it is filled below as SE_Tone0 to SE_Tone7.
		foreach (FieldInfo field in typeof(SoundManager).GetFields ()) {
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue (sound, Clip (field.Name));
			}
		}
		sound.SE_Tone = new AudioClip[8];
		for (int i = 0; i < sound.SE_Tone.Length; i++) {
			sound.SE_Tone [i] = Clip ("SE_Tone" + i);
		}
		managers.AddComponent<AdMob> ();
		managers.AddComponent<AdManager> ();
		managers.AddComponent<DontDestroyManager> ();
		managers.AddComponent<WebViewManager> ();
		SystemManager system = managers.AddComponent<SystemManager> ();
		// The black screen covers the whole 640 x 1136 screen, and its CanvasGroup is what
		// SystemManager fades out after each scene load; that handler reads the field only when a
		// scene loads, so setting it after AddComponent is in time.
		system.blackScreen = Panel ("blackScreen", null, Tag.UI, 0f, 0f, 640f, 1136f);
		system.blackScreen.GetComponent<Image> ().color = Color.black;
		system.blackScreen.AddComponent<CanvasGroup> ();
		system.blackScreen.SetActive (false);
		Object.DontDestroyOnLoad (system.blackScreen);
		// This runs on each load of Main, not only the first.
		SceneManager.sceneLoaded += (scene, mode) => {
			if (scene.name == "Main") {
				BuildMain ();
			}
		};
	}

	static AudioClip Clip (string _name) {
		return Resources.Load ("Sounds/" + _name, typeof(AudioClip)) as AudioClip;
	}

	/// <summary>
	/// Main シーン：カメラ、部屋ビュー（画面上部 640 x 860）、アイテムボックスとボタン、メニュー
	/// </summary>
	static void BuildMain () {
		GameObject cam = new GameObject ("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		// The Blur starts disabled, and GameManager turns it off again when the menu closes from
		// the manual state.
		cam.AddComponent<Blur> ().enabled = false;
		new GameObject ("EventSystem").AddComponent<EventSystem> ();

		GameManager gm = new GameObject ("GameManager").AddComponent<GameManager> ();
		ActionManager am = gm.gameObject.AddComponent<ActionManager> ();
		gm.gameObject.AddComponent<TouchManager> ();

		GameObject canvas = Node ("Canvas", null, 0f, 0f);
		// RoomView is raised 138 so that the 860-tall room's top edge lands at 138 + 430 = 568,
		// half of the 1136 screen; it then fills the top of the screen and leaves 276 below.
		GameObject view = Node ("RoomView", canvas, 0f, 138f);
		string[] walls = { "north", "east", "south", "west" };
		GameObject[] wallObjs = new GameObject[walls.Length];
		for (int i = 0; i < walls.Length; i++) {
			// The Flick tag lets a sideways swipe turn the walls; only north starts active, to
			// match GameManager's direction 0, and each sprite is the wall name plus 1, such as
			// "north1".
			wallObjs [i] = Panel (walls [i], view, Tag.Flick, 0f, 0f, 640f, 860f);
			am.SetSprite (wallObjs [i], walls [i] + "1");
			wallObjs [i].SetActive (i == 0);
		}
		am.north = wallObjs [0];
		am.east = wallObjs [1];
		am.south = wallObjs [2];
		am.west = wallObjs [3];
		gm.currentViewObj = am.north;
		am.animView = new GameObject[2];
		for (int i = 0; i < am.animView.Length; i++) {
			am.animView [i] = Panel ("view" + i, view, Tag.UI, 0f, 0f, 640f, 860f);
			am.animView [i].AddComponent<ImageInfo> ().image = am.animView [i].GetComponent<Image> ();
			am.animView [i].SetActive (false);
		}
		am.resultBtns = Node ("resultBtns", view, 0f, -300f);
		am.resultBtns.AddComponent<CanvasGroup> ();
		Button ("btnShare", am.resultBtns, 0f, 0f, 300f, 100f, () => DataManager.Instance.Share ());
		am.resultBtns.SetActive (false);

		gm.itemBox = Node ("itemBox", canvas, 0f, 0f);
		gm.btnMenu = Button ("btnMenu", canvas, -240f, -520f, 140f, 80f, gm.BtnMenu);
		gm.btnHint = Button ("btnHint", canvas, -80f, -520f, 140f, 80f, gm.BtnHint);
		gm.btnChapterVideo = Button ("btnChapterVideo", canvas, 0f, -150f, 400f, 100f, () => SystemManager.Instance.BtnChapterVideo ());
		gm.btnChapterVideo.AddComponent<CanvasGroup> ();
		gm.btnChapterVideo.SetActive (false);
		// This button always starts chapter 2.
		gm.btnNextChapter = Button ("btnNextChapter", canvas, 0f, -300f, 400f, 100f, () => DataManager.Instance.StartGame (2));
		gm.btnNextChapter.SetActive (false);
		gm.completeText = Label ("completeText", canvas, 0f, 80f);
		gm.completeText.AddComponent<CanvasGroup> ();
		Label ("Sub", gm.completeText, 0f, -60f);
		gm.completeText.SetActive (false);
		gm.gestureImage = Panel ("gestureImage", canvas, Tag.Image, 0f, 0f, 200f, 200f);
		gm.gestureImage.GetComponent<Image> ().raycastTarget = false;
		gm.gestureImage.SetActive (false);

		// メニュー：各ページは部屋ビューに重なり、下のボタンは押せる。説明書は右のページ
		gm.uiCanvas = Node ("uiCanvas", null, 0f, 0f);
		gm.menuBase = Node ("menuBase", gm.uiCanvas, 0f, 0f);
		gm.pauseBase = Panel ("pauseBase", gm.menuBase, Tag.UI, 0f, 138f, 640f, 860f);
		gm.unitHintCollection = Panel ("unitHintCollection", gm.menuBase, Tag.UI, 0f, 138f, 640f, 860f);
		for (int i = 0; i < Value.Hint; i++) {
			// Cards go five to a row, 120 apart, with rows 180 lower: card 7 (i = 6) sits at
			// (-120, 70). The cards are the only children, so GameManager's GetChild(i - 1) finds
			// card i.
			Panel ("hintCard" + (i + 1), gm.unitHintCollection, Tag.UI, -240f + i % 5 * 120f, 250f - i / 5 * 180f, 100f, 150f);
		}
		gm.unitHint = Panel ("unitHint", gm.menuBase, Tag.UI, 0f, 138f, 640f, 860f);
		Label ("HintText", gm.unitHint, 0f, -300f);
		// The manual sits one screen width to the right of the other pages.
		gm.unitManual = Panel ("unitManual", gm.menuBase, Tag.UI, 640f, 138f, 640f, 860f);
		gm.backArrow = Panel ("backArrow", gm.menuBase, Tag.UI, -280f, 138f, 60f, 100f);
		gm.nextArrow = Panel ("nextArrow", gm.menuBase, Tag.UI, 280f, 138f, 60f, 100f);
		gm.backArrow.SetActive (false);
		gm.nextArrow.SetActive (false);
		gm.menuBase.SetActive (false);
		gm.confirmVideoBasePopUp = Panel ("confirmVideoBasePopUp", gm.uiCanvas, Tag.UI, 0f, 138f, 500f, 300f);
		Button ("btnWatchVideo", gm.confirmVideoBasePopUp, 0f, -60f, 300f, 100f, () => AdManager.Instance.ShowVideo ());
		gm.confirmVideoBasePopUp.SetActive (false);
	}

	static GameObject Node (string _name, GameObject _parent, float _x, float _y) {
		GameObject obj = new GameObject (_name);
		// Layer 5 is Unity's built-in UI layer.
		obj.layer = 5;
		if (_parent != null) {
			obj.transform.SetParent (_parent.transform);
		}
		obj.transform.localPosition = new Vector3 (_x, _y, 0f);
		return obj;
	}

	/// <summary>
	/// オブジェクト名の画像を持つ Image
	/// </summary>
	static GameObject Panel (string _name, GameObject _parent, string _tag, float _x, float _y, float _width, float _height) {
		GameObject obj = Node (_name, _parent, _x, _y);
		obj.tag = _tag;
		Image img = obj.AddComponent<Image> ();
		// If there is no such file, the sprite stays null.
		img.sprite = Resources.Load ("Images/ui/" + _name, typeof(Sprite)) as Sprite;
		img.rectTransform.sizeDelta = new Vector2 (_width, _height);
		return obj;
	}

	static GameObject Button (string _name, GameObject _parent, float _x, float _y, float _width, float _height, UnityAction _onClick) {
		GameObject obj = Panel (_name, _parent, Tag.UI, _x, _y, _width, _height);
		obj.AddComponent<Button> ().onClick.AddListener (_onClick);
		return obj;
	}

	static GameObject Label (string _name, GameObject _parent, float _x, float _y) {
		GameObject obj = Node (_name, _parent, _x, _y);
		obj.AddComponent<Text> ();
		((RectTransform)obj.transform).sizeDelta = new Vector2 (600f, 100f);
		return obj;
	}
}
