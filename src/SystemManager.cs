/*
 * Display helpers shared across scenes: fades of a CanvasGroup's alpha or an Image's colour, a
 * delayed sprite change and sound, the language choice and the chapter video button. Both fades
 * run on Fade, which waits, then passes progress from 0 toward 1 each frame and ends with exactly
 * 1. On every scene load the black screen fades out over one second and is then hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// シーンをまたいで使う表示処理、暗転、言語切り替え
/// </summary>
public class SystemManager : SingletonMonoBehaviour<SystemManager> {
	public GameObject blackScreen;
	public bool isChapterCommercial;
	public Coroutine btnChapterVideoFadeCoroutine;

	void Awake () {
		// シーン読み込み後に暗転を戻す
		SceneManager.sceneLoaded += (scene, mode) => StartCoroutine (FadeCanvasGroup (blackScreen.GetComponent<CanvasGroup> (), 0f, 1f, false));
	}

	public string StringLocalizeText (string _en, string _jp) {
		// Only "JP" picks Japanese; any other value, unset included, picks English.
		return PlayerPrefs.GetString (Flag.Language) == "JP" ? _jp : _en;
	}

	public void PopUpPanel (GameObject _panel, bool _open) {
		_panel.SetActive (_open);
	}

	/// <summary>
	/// チャプター動画ボタン：表示中のフェードを止めて動画を再生する
	/// </summary>
	public void BtnChapterVideo () {
		// StopCoroutine on ActionManager stops the fade only if the fade was started on
		// ActionManager.
		ActionManager.Instance.StopCoroutine (btnChapterVideoFadeCoroutine);
		isChapterCommercial = true;
		AdManager.Instance.ShowVideo ();
	}

	/// <summary>
	/// フェードインは始めに表示し、フェードアウトは終わりに非表示にする
	/// </summary>
	public static IEnumerator FadeCanvasGroup (CanvasGroup _group, float _delay, float _time, bool _fadeIn) {
		if (_fadeIn) {
			_group.alpha = 0f;
			_group.gameObject.SetActive (true);
		}
		yield return Fade (_delay, _time, t => _group.alpha = _fadeIn ? t : 1f - t);
		if (!_fadeIn) {
			_group.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 始めに _from の色で表示してからフェードする
	/// </summary>
	public static IEnumerator FadeImage (Image _image, Color _from, Color _to, float _delay, float _time) {
		_image.color = _from;
		_image.gameObject.SetActive (true);
		// This method has no yield, so the colour and activation happen at the call itself, while
		// FadeCanvasGroup's setup waits for its first step.
		return Fade (_delay, _time, t => _image.color = Color.Lerp (_from, _to, t));
	}

	public static IEnumerator DelayChangeImage (GameObject _obj, string _imgName, float _delay) {
		yield return new WaitForSeconds (_delay);
		ActionManager.Instance.SetSprite (_obj, _imgName);
	}

	public static IEnumerator DelayPlaySE (AudioClip _clip, float _delay) {
		yield return new WaitForSeconds (_delay);
		SoundManager.Instance.PlaySE (_clip);
	}

	/// <summary>
	/// _delay 秒待ってから _time 秒かけて 0 から 1 までの進み具合を渡す
	/// </summary>
	static IEnumerator Fade (float _delay, float _time, System.Action<float> _apply) {
		yield return new WaitForSeconds (_delay);
		// With _time at 0 the loop is skipped and 1 is applied at once; over 0.3 s at 30 fps,
		// progress rises by about 1/9 per frame before the final 1.
		for (float time = 0f; time < _time; time += Time.deltaTime) {
			_apply (time / _time);
			yield return null;
		}
		_apply (1f);
	}
}
