/*
 * Turns each mouse press and release into one gesture: a move of 50 pixels or more is a swipe, and
 * a shorter one is a tap, a long tap when held 0.5 s or more. The press records the start point,
 * the time and the topmost hit, and the release routes by the hit's tag to GameManager or
 * ActionManager. Input is ignored while state isn't Play or a menu is open, which also drops a
 * press already under way. After each gesture the touch sound plays unless something set
 * noTouchSE.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 画面のタッチを読み、タップ・長押し・スワイプを GameManager と ActionManager に渡す
/// </summary>
public class TouchManager : SingletonMonoBehaviour<TouchManager> {
	/// <summary>
	/// タッチで音が鳴ったら true（SoundManager.PlaySE が立てる）
	/// </summary>
	public bool noTouchSE;

	GameObject touchObj;
	Vector2 startPos;
	float startTime;
	bool isTouching;

	void Update () {
		if (GameManager.Instance.state != GameManager.State.Play || GameManager.Instance.isMenuOpen) {
			isTouching = false;
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			isTouching = true;
			startPos = Input.mousePosition;
			startTime = Time.time;
			touchObj = HitObject (startPos);
		}
		// A release with no recorded press, such as one after the menu closed, does nothing.
		if (!Input.GetMouseButtonUp (0) || !isTouching) return;
		isTouching = false;
		noTouchSE = false;
		Vector2 move = (Vector2)Input.mousePosition - startPos;
		if (move.magnitude >= 50f) {
			Swipe (move);
		} else if (touchObj == null || touchObj.tag == Tag.UI) {
			// ボタンは自分で反応する
			return;
		} else {
			Tap (Time.time - startTime >= 0.5f);
		}
		if (!noTouchSE) {
			SoundManager.Instance.PlaySE (SoundManager.Instance.SE_Touch);
		}
	}

	/// <summary>
	/// 一番上にある、Image タグ以外のオブジェクト
	/// </summary>
	GameObject HitObject (Vector2 _pos) {
		List<RaycastResult> results = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (new PointerEventData (EventSystem.current) { position = _pos }, results);
		foreach (RaycastResult result in results) {
			// Image-tagged objects let the tap pass through to whatever lies under them.
			if (result.gameObject.tag != Tag.Image) return result.gameObject;
		}
		return null;
	}

	void Tap (bool _isLong) {
		GameManager gm = GameManager.Instance;
		if (touchObj.tag == Tag.Item) {
			gm.TouchItem (touchObj);
		} else if (gm.zoomItem != null && touchObj.tag != Tag.ItemAction) {
			// With an item zoomed, any tap that isn't on an item or an ItemAction object puts the
			// item back first, before zones or actions are checked.
			gm.ItemDown ();
		} else if (touchObj.tag == Tag.Zoom) {
			if (touchObj == gm.currentViewObj) {
				gm.ZoomOut ();
			} else {
				gm.ZoomIn (touchObj);
			}
		} else if (touchObj.tag == Tag.Action && _isLong) {
			ActionManager.Instance.Hold (touchObj);
		} else if (touchObj.tag == Tag.Action || touchObj.tag == Tag.ItemAction) {
			ActionManager.Instance.Action (touchObj);
		}
	}

	/// <summary>
	/// 右へのスワイプが次、上へのスワイプは隠しボタン
	/// </summary>
	void Swipe (Vector2 _move) {
		GameManager gm = GameManager.Instance;
		bool next = _move.x > 0f;
		// The larger axis wins: a move of (10, 80) pixels is upward, since mouse y grows upward,
		// and calls Up; a downward move does nothing.
		if (Mathf.Abs (_move.y) > Mathf.Abs (_move.x)) {
			if (_move.y > 0f) ActionManager.Instance.Up (gm.currentViewObj.name);
			return;
		}
		if (touchObj == null || touchObj.tag == Tag.UI) return;
		if (touchObj == gm.zoomItem) {
			ActionManager.Instance.FlickItem (touchObj, next);
		} else if (gm.currentViewObj.tag == Tag.Flick) {
			gm.ChangeDirection (next);
			ActionManager.Instance.AfterChangeDirException (next);
		} else if (gm.currentViewObj.tag == Tag.Zoom) {
			ActionManager.Instance.Flick (gm.currentViewObj, next);
		}
	}
}
