/*
 * Drives SoundManager directly on the title scene and lets coroutines advance with Host.Run. Fades
 * are checked midway and at the end: a 0.3-second SE fade is still playing, at a volume between
 * 0.01 and 0.99, after 0.2 seconds. By 0.4 seconds it has stopped and the volume is back to 1.
 */
using EngineHost;
using UnityEngine;
using Xunit;

/// <summary>
/// BGM and SE play, stop, pause and fade.
/// </summary>
public class SoundTests : GameTest {
	static SoundManager Sound { get { return SoundManager.Instance; } }

	[Fact]
	public void BgmAndSePlayStopAndPause () {
		Host.Start ("Title");
		Sound.PlayBGM (Sound.BGM_title);
		Sound.PauseBGM (true);
		Assert.False (Sound.audioBGM.isPlaying);
		Sound.PauseBGM (false);
		Assert.True (Sound.audioBGM.isPlaying);
		Sound.StopBGM ();
		Assert.False (Sound.audioBGM.isPlaying);

		Sound.PlayStopSE (Sound.SE_Heri1, true);
		Assert.Equal ("SE_Heri1", Sound.audioSE.clip.name);
		Sound.StartCoroutine (Sound.FadeSE (0.3f));
		Host.Run (0.2f);
		Assert.True (Sound.audioSE.isPlaying);
		Assert.InRange (Sound.audioSE.volume, 0.01f, 0.99f);
		Host.Run (0.2f);
		Assert.False (Sound.audioSE.isPlaying);
		Assert.Equal (1f, Sound.audioSE.volume);
	}

	[Fact]
	public void FadeVolumeEndsOnItsTarget () {
		Host.Start ("Title");
		// A 0.25-second fade to 0.5 has finished well before the 1-second run ends.
		Sound.StartCoroutine (Sound.FadeVolume (0.25f, 0.5f));
		Host.Run (1f);
		Assert.Equal (0.5f, Sound.audioBGM.volume);
	}

	[Fact]
	public void FadeOutChangeBgmPlaysTheNextClipAtFullVolume () {
		Host.Start ("Title");
		Sound.PlayBGM (Sound.BGM_title);
		// The old clip is still set after 2 seconds; by 4 seconds the new clip plays at volume 1.
		Sound.StartCoroutine (Sound.FadeOutChangeBGM (Sound.SE_Wind));
		Host.Run (2f);
		Assert.Equal ("BGM_title", Sound.audioBGM.clip.name);
		Host.Run (2f);
		Assert.Equal ("SE_Wind", Sound.audioBGM.clip.name);
		Assert.True (Sound.audioBGM.isPlaying);
		Assert.Equal (1f, Sound.audioBGM.volume);
	}
}
