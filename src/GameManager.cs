/*
 * Runs play in the Main scene: turning among four walls, zooming a zone or an item to fill the
 * room view and back, filling the item box slots, and opening the menu and hint panels.
 * currentViewObj is the wall or zone on show and zoomItem is the enlarged item; TouchManager reads
 * these, state and isMenuOpen to route input. ActionManager holds the walls, the chosen item
 * number and the puzzle reactions, and most changes here end with a call into it. Every tween sets
 * SetFPSTimer, so Update keeps 60 fps while the tween runs and then falls back to 30.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Main シーンの進行：状態、向き、ズーム、アイテム、メニューとヒントを管理する
/// </summary>
public class GameManager : SingletonMonoBehaviour<GameManager> {
	public enum State { Play, Stop, Manual, Finish }
	public enum Direction { Left, Right, Up, Down }

	public State state = State.Play;
	public GameObject[] item;
	public GameObject currentViewObj;
	/// <summary>
	/// ズーム中のアイテム
	/// </summary>
	public GameObject zoomItem;
	public Color clearColor = new Color (1f, 1f, 1f, 0f);
	public Color touchColor = new Color (1f, 1f, 1f, 0f);
	public Color choiceColor = new Color (1f, 0.6f, 0.6f);
	public float tweenTime = 0.3f;
	/// <summary>
	/// この秒数の間はフレームレートを上げる
	/// </summary>
	public float SetFPSTimer;
	public bool isMenuOpen;
	public bool isConfirmVideoPopUpOpen;
	public int menuPage;

	// UIオブジェクト
	public GameObject uiCanvas, menuBase, pauseBase, unitManual, unitHint, unitHintCollection, backArrow, nextArrow, confirmVideoBasePopUp;
	public GameObject itemBox, btnMenu, btnHint, btnChapterVideo, btnNextChapter, completeText, gestureImage;

	// 向き（0:north 1:east 2:south 3:west）
	int direction;

	void Update () {
		// Between tweens SetFPSTimer keeps falling below zero, which still reads as 30 fps.
		Application.targetFrameRate = SetFPSTimer > 0f ? 60 : 30;
		SetFPSTimer -= Time.deltaTime;
	}

	/// <summary>
	/// 壁を切り替えて表示する
	/// </summary>
	public void ChangeDirection (bool _next) {
		GameObject[] walls = { ActionManager.Instance.north, ActionManager.Instance.east, ActionManager.Instance.south, ActionManager.Instance.west };
		walls [direction].SetActive (false);
		// Adding 3 is one step back mod 4: from north (0), back gives 3 (west) and next gives 1
		// (east).
		direction = (direction + (_next ? 1 : 3)) % 4;
		walls [direction].SetActive (true);
		currentViewObj = walls [direction];
	}

	/// <summary>
	/// ゾーンを画面いっぱいに拡大する
	/// </summary>
	public void ZoomIn (GameObject _obj) {
		if (ActionManager.Instance.isZoomException (_obj)) return;
		// The zone moves to its parent's origin at scale 1; TweenBack later returns it to the pos
		// and scale in its ImageInfo, so every zoomable zone needs one.
		TweenTo (_obj, Vector3.zero, Vector3.one);
		_obj.GetComponent<Image> ().color = Color.white;
		_obj.transform.SetAsLastSibling ();
		ActionManager.Instance.ChangeActiveChildren (_obj, true);
		currentViewObj = _obj;
		ActionManager.Instance.Zoom (_obj);
	}

	/// <summary>
	/// 拡大中のゾーンを元に戻し、親を表示中にする
	/// </summary>
	public void ZoomOut () {
		GameObject obj = currentViewObj;
		if (ActionManager.Instance.isDownException (obj)) return;
		TweenBack (obj);
		obj.GetComponent<Image> ().color = touchColor;
		ActionManager.Instance.Down (obj.name);
		// Stepping back to the parent means each ZoomOut leaves one level, so a zone inside a zone
		// takes two taps to leave.
		currentViewObj = obj.transform.parent.gameObject;
	}

	/// <summary>
	/// 元の位置と大きさへ戻し、子を隠す
	/// </summary>
	void TweenBack (GameObject _obj) {
		TweenTo (_obj, _obj.GetComponent<ImageInfo> ().pos, _obj.GetComponent<ImageInfo> ().scale);
		ActionManager.Instance.ChangeActiveChildren (_obj, false);
	}

	void TweenTo (GameObject _obj, Vector3 _pos, Vector3 _scale) {
		SetFPSTimer = tweenTime;
		iTween.MoveTo (_obj, iTween.Hash ("x", _pos.x, "y", _pos.y, "time", tweenTime, "islocal", true));
		iTween.ScaleTo (_obj, iTween.Hash ("x", _scale.x, "y", _scale.y, "time", tweenTime));
	}

	// アイテム-------------------------

	/// <summary>
	/// アイテムボックスに番号の位置で枠を作る
	/// </summary>
	public void CreateItem (string _itemName, int _itemNumber) {
		GameObject obj = new GameObject (_itemName);
		Image img = obj.AddComponent<Image> ();
		obj.tag = Tag.Item;
		obj.transform.SetParent (itemBox.transform);
		img.rectTransform.sizeDelta = new Vector2 (600f, 600f);
		ImageInfo info = obj.AddComponent<ImageInfo> ();
		info.image = img;
		info.number = _itemNumber;
		// 1段7個、90px間隔、80px角
		info.pos = new Vector3 (-270f + (_itemNumber - 1) % 7 * 90f, -335f - (_itemNumber - 1) / 7 * 90f, 0f);
		info.scale = new Vector3 (80f / 600f, 80f / 600f, 1f);
		obj.transform.localPosition = info.pos;
		obj.transform.localScale = info.scale;
		// Numbers start at 1 and the item array must be longer than the number; slot 0 stays
		// empty, so 0 can stand for no choice.
		item [_itemNumber] = obj;
		UpdateItemImage (_itemName, _itemNumber);
	}

	public void GetItem (string _itemName, int _itemNumber) {
		// UpdateItemImage names the sprite after the item name plus the value read back from
		// DataManager for it.
		DataManager.Instance [_itemName] = 1;
		CreateItem (_itemName, _itemNumber);
		SoundManager.Instance.PlaySE (SoundManager.Instance.SE_Get);
	}

	/// <summary>
	/// 使い終わったアイテムを消し、選択を解除する
	/// </summary>
	public void DestroyItem (string _itemName, int _itemNumber) {
		DataManager.Instance [_itemName] = 10;
		Destroy (item [_itemNumber]);
		item [_itemNumber] = null;
		// No item has number 0, so this clears the choice and turns every slot white.
		ChoiceItem (0);
	}

	/// <summary>
	/// 画像名はアイテム名＋状態
	/// </summary>
	public void UpdateItemImage (string _itemName, int _itemNumber) {
		ActionManager.Instance.SetSprite (item [_itemNumber], _itemName + DataManager.Instance [_itemName]);
	}

	/// <summary>
	/// ズーム中のアイテムなら使う、選択中なら拡大、それ以外は選択
	/// </summary>
	public void TouchItem (GameObject _obj) {
		int no = _obj.GetComponent<ImageInfo> ().number;
		// The order matters: touching the zoomed item uses it, touching the chosen item while none
		// is zoomed zooms it, and anything else makes it the chosen one.
		if (_obj == zoomItem) {
			ActionManager.Instance.ItemAction (no);
		} else if (zoomItem == null && ActionManager.Instance.choiceNo == no) {
			zoomItem = _obj;
			ActionManager.Instance.searchNo = 1;
			SoundManager.Instance.PlaySE (SoundManager.Instance.SE_SearchOn);
			// 部屋ビューの中央へ
			TweenTo (_obj, ActionManager.Instance.north.transform.parent.localPosition - itemBox.transform.localPosition, Vector3.one);
			_obj.transform.SetAsLastSibling ();
			ActionManager.Instance.ChangeActiveChildren (_obj, true);
			ActionManager.Instance.ItemZoom (_obj);
		} else {
			ChoiceItem (no);
		}
	}

	/// <summary>
	/// ズーム中のアイテムを戻す
	/// </summary>
	public void ItemDown () {
		if (ActionManager.Instance.isItemDownException (zoomItem)) return;
		GameObject obj = zoomItem;
		zoomItem = null;
		TweenBack (obj);
		ActionManager.Instance.searchNo = 0;
		SoundManager.Instance.PlaySE (SoundManager.Instance.SE_SearchOff);
		ActionManager.Instance.ItemDown (obj);
	}

	void ChoiceItem (int _no) {
		ActionManager.Instance.choiceNo = _no;
		for (int i = 1; i < item.Length; i++) {
			if (item [i] != null) {
				item [i].GetComponent<Image> ().color = i == _no ? choiceColor : Color.white;
			}
		}
	}

	/// <summary>
	/// 指の動きのヒントを表示する
	/// </summary>
	public void ShowGesture (GameObject _obj, Direction _direction) {
		gestureImage.transform.SetParent (_obj.transform);
		gestureImage.transform.localPosition = Vector3.zero;
		ActionManager.Instance.SetSprite (gestureImage, "gesture_" + _direction);
		gestureImage.SetActive (true);
	}

	// メニュー-------------------------

	/// <summary>
	/// メニューボタン：開く／閉じる。チュートリアルの説明書を閉じたらプレイ開始
	/// </summary>
	public void BtnMenu () {
		if (!isMenuOpen) {
			OpenMenu (unitHintCollection);
			UpdateCollectionColor ();
			return;
		}
		isMenuOpen = false;
		menuBase.SetActive (false);
		// Closing the menu is what moves State.Manual to Play, and TouchManager ignores input
		// until then.
		if (state == State.Manual) {
			state = State.Play;
			Camera.main.GetComponent<Blur> ().enabled = false;
		}
	}

	/// <summary>
	/// ヒントボタン：解放済みならヒントを表示、未解放なら動画の確認を出す
	/// </summary>
	public void BtnHint () {
		int no = DataManager.Instance.GetHintNo ();
		// The saved Flag.Hint array needs an entry at this hint number, where 1 means unlocked.
		if (PlayerPrefsEx.GetIntArray (Flag.Hint) [no] == 1) {
			string text = DataManager.Instance.GetHintText (no);
			// A hint text of "img" means a picture hint: the sprite is "hint" plus the number and
			// no text is shown, while any other text is shown on "hintbase".
			ActionManager.Instance.SetSprite (unitHint, text == "img" ? "hint" + no : "hintbase");
			unitHint.transform.Find ("HintText").GetComponent<Text> ().text = text == "img" ? string.Empty : text;
			OpenMenu (unitHint);
		} else {
			AdManager.Instance.selectedHintNo = no;
			SystemManager.Instance.PopUpPanel (confirmVideoBasePopUp, true);
			isConfirmVideoPopUpOpen = true;
		}
	}

	void OpenMenu (GameObject _unit) {
		isMenuOpen = true;
		// The pages sit side by side, with the manual at x 640, so resetting menuBase to zero
		// shows the page at x 0.
		menuBase.transform.localPosition = Vector3.zero;
		menuBase.SetActive (true);
		pauseBase.SetActive (true);
		unitManual.SetActive (false);
		unitHint.SetActive (_unit == unitHint);
		unitHintCollection.SetActive (_unit == unitHintCollection);
	}

	/// <summary>
	/// 解放したヒントカードを白、未解放を灰色にする
	/// </summary>
	public void UpdateCollectionColor () {
		int[] collection = PlayerPrefsEx.GetIntArray (Flag.Hint);
		// Hints count from 1 and card i is child i - 1, so the array needs Value.Hint + 1 entries,
		// with index 0 unused.
		for (int i = 1; i <= Value.Hint; i++) {
			unitHintCollection.transform.GetChild (i - 1).GetComponent<Image> ().color = collection [i] == 1 ? Color.white : Color.gray;
		}
	}
}
