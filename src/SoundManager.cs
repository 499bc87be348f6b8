/*
 * Plays background music and sound effects through two AudioSources assigned in the Inspector,
 * with each clip held in a public field. The fade methods are coroutines, so callers must run them
 * with StartCoroutine. FadeBGM, FadeVolume and FadeInBGM step on unscaled time and finish by
 * setting the final volume exactly, while FadeSE and FadeOutChangeBGM use scaled time. Only PlaySE
 * reaches another manager, flagging TouchManager while the Main scene is active.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine;

/// <summary>
/// サウンドマネージャ
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager> {
	public AudioSource audioBGM;
	public AudioSource audioSE;
	public AudioClip BGM_title;
	public AudioClip SE_Get;
	public AudioClip SE_SearchOn;
	public AudioClip SE_SearchOff;
	public AudioClip SE_Click;
	public AudioClip SE_Touch;
	public AudioClip[] SE_Choice;
	public AudioClip SE_Search;
	public AudioClip SE_Search2;
	public AudioClip SE_Goal;
	public AudioClip SE_Escape;
	public AudioClip SE_Light;
	public AudioClip[] SE_Tone;
	public AudioClip SE_Door;
	public AudioClip SE_DoorOpen;
	public AudioClip SE_Kinko;
	public AudioClip SE_Open;
	public AudioClip SE_Close;
	public AudioClip SE_OpenKey1;
	public AudioClip SE_OpenKey2;
	public AudioClip SE_Put;
	public AudioClip SE_Pi;
	public AudioClip SE_Switch;
	public AudioClip SE_Button;
	public AudioClip SE_PowerOn;
	public AudioClip SE_Butterfly;
	public AudioClip SE_Falldown;
	public AudioClip SE_Paper;
	public AudioClip SE_Kaidan;
	public AudioClip SE_Wind;
	public AudioClip SE_Vol;
	public AudioClip SE_LegoSwitch;
	public AudioClip SE_PcLock;
	public AudioClip SE_BookUp;
	public AudioClip SE_BookDown;
	public AudioClip SE_OpenGakuhu;
	public AudioClip SE_CloseGakuhu;
	public AudioClip SE_OpenWindow;
	public AudioClip SE_Heri1;
	public AudioClip SE_Heri2;
	public AudioClip SE_key;
	public AudioClip SE_Startup;
	public AudioClip SE_Takeoff;
	public AudioClip SE_HeriSound;
	public AudioClip SE_Flip;

	/// <summary>
	/// BGMを再生する
	/// </summary>
	/// <param name="_clip">クリップ</param>
	public void PlayBGM (AudioClip _clip) {
		this.audioBGM.clip = _clip;
		this.audioBGM.Play ();
	}

	/// <summary>
	/// SEを再生する
	/// </summary>
	/// <param name="_clip">クリップ</param>
	public void PlaySE (AudioClip _clip) {
		if (SceneManager.GetActiveScene ().name == "Main") {
			// TouchManager's noTouchSE flag is set before the effect plays, but only while Main is
			// the active scene.
			SingletonMonoBehaviour<TouchManager>.Instance.noTouchSE = true;
		}
		// PlayOneShot lets effects overlap and leaves audioSE.clip unchanged, unlike PlayStopSE,
		// which replaces the clip.
		this.audioSE.PlayOneShot (_clip);
	}

	/// <summary>
	/// SE を再生/停止する
	/// </summary>
	/// <param name="_clip">クリップ</param>
	/// <param name="_play">再生するなら</param>
	public  void PlayStopSE(AudioClip _clip, bool _play){
		if (_play) {
			this.audioSE.clip = _clip;
			this.audioSE.Play ();
		} else {
			this.audioSE.Stop ();
			this.audioSE.clip = null;
		}
	}

	public IEnumerator FadeSE(float _fadeTime){
		// Volume falls in a straight line from 1 to 0 over _fadeTime seconds. With 2 seconds,
		// after 0.5 seconds the volume is 0.75. Once timer drops below 0, the source stops and its
		// volume is reset to 1 for the next effect.
		float timer = _fadeTime;
		while(timer >= 0){
			timer -= Time.deltaTime;
			this.audioSE.volume = timer / _fadeTime;
			if(timer < 0){
				this.audioSE.Stop ();
				this.audioSE.volume = 1;
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// BGMを停止する
	/// </summary>
	public void StopBGM () {
		if (this.audioBGM.isPlaying) {
			this.audioBGM.Stop ();
		}
	}

	/// <summary>
	/// BGMをポーズする
	/// </summary>
	public void PauseBGM (bool _isPause) {
		if (_isPause) {
			this.audioBGM.Pause ();
		} else {
			this.audioBGM.Play ();
		}
	}

	public IEnumerator FadeOutChangeBGM(AudioClip nextClip){
		while (audioBGM.volume > 0) {
			// Volume drops 0.3 per second, so a fade from full volume takes about 3.3 seconds. The
			// next clip then starts at full volume.
			audioBGM.volume -= Time.deltaTime * 0.3f;
			if (audioBGM.volume <= 0) {
				audioBGM.Stop ();
				audioBGM.volume = 1;
				this.PlayBGM (nextClip);
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// BGMフェードアウト
	/// </summary>
	/// <param name="_audioSource">BGM再生用AudioSource</param>
	/// <param name="_fromVol">開始時の音量</param>
	/// <param name="_toVol">終了時の音量</param>
	/// <param name="_time">フェード時間</param>
	public IEnumerator FadeBGM(AudioSource _audioSource, float _fromVol, float _toVol, float _time){

		// time / _time rises from 0 toward 1. With _fromVol 1, _toVol 0 and _time 2, the volume is
		// 0.5 one second in. The last step can stop short of the end, so the volume is set to
		// _toVol after the loop.
		float time = 0f;
		while( time <= _time )
		{
			_audioSource.volume = Mathf.Lerp(_fromVol, _toVol, time / _time);
			// Unscaled time keeps the fade moving even while Time.timeScale is 0.
			time += Time.unscaledDeltaTime;
			yield return null;
		}
		_audioSource.volume = _toVol;
	}

	public IEnumerator FadeVolume (float _time, float _to){
		// The fade starts from the current BGM volume, so a fade begun partway through another one
		// continues from that level without a jump.
		float startVol = audioBGM.volume;
		float time = 0f;
		while( time <= _time )
		{
			// Like FadeBGM, the volume is set once after the loop so that it ends exactly on _to.
			audioBGM.volume = Mathf.Lerp(startVol, _to, time / _time);
			time += Time.unscaledDeltaTime;
			yield return null;
		}
		audioBGM.volume = _to;
		yield break;
	}

	/// <summary>
	/// BGMフェードイン
	/// </summary>
	/// <param name="nextClip">あたらしい音楽</param>
	/// <param name="_time">フェード時間</param>
	public IEnumerator FadeInBGM(AudioClip nextClip, float _time){
		// The clip starts at volume 0 before the loop raises it, so it is heard from its start as
		// it fades in, and it always ends at volume 1.
		audioBGM.volume = 0f;
		audioBGM.clip = nextClip;
		audioBGM.Play ();
		float time = 0f;
		while( time <= _time )
		{
			audioBGM.volume = Mathf.Lerp(0f, 1f, time / _time);
			time += Time.unscaledDeltaTime;
			yield return null;
		}
		audioBGM.volume = 1f;
	}
}
