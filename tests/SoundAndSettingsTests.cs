/*
 * Exercises AudioManager directly: one music source under GameManager that new clips reuse, pooled
 * effect sources named audioSource_SFX and audioSource_LoopingSFX, and the mute and pause switches
 * with their notifications. It also checks the resolution dialog and its saved choice. Clip builds
 * a named clip with no sample data. Pool returns every AudioSource on the named object, so a
 * pool's size is its component count. Several tests boot again from the saved prefs file to check
 * what persists.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundAndSettingsTests : GameTest
{
	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static AudioSource[] Pool(string name)
	{
		return Find(name).GetComponents<AudioSource>();
	}

	[Fact]
	public void MusicHasOneLoopingSourceThatNewClipsReuse()
	{
		NewGame();
		AudioManager audio = GameManager.AudioManager;
		AudioClip first = Clip("first");

		audio.PlayMusic(first);
		Music.time = 3;
		// Playing the same clip again rewinds it from 3 to 0.
		audio.PlayMusic(first);
		Assert.Equal(0, Music.time);
		audio.DisableMusic();
		// With music disabled beforehand, the new clip at volume 0.3 starting at 2 seconds reuses
		// the single child source. That source is renamed for the clip and comes up muted, looping
		// and playing.
		audio.PlayMusic(Clip("second"), 0.3f, 2);
		Assert.Single(Find("GameManager").transform.Cast<Transform>());
		Assert.Equal("AudioSource_Music_second", Music.name);
		Assert.Equal(2, Music.time);
		Assert.True(Music.mute && Music.loop && Music.isPlaying);

		audio.PauseMusic();
		Assert.False(Music.isPlaying);
		audio.resumeMusic();
		Assert.True(Music.isPlaying);
		audio.SetMusicVolume(0.9f);
		// ResetMusicVolume returns to 0.5 whatever was set before, here 0.9.
		audio.ResetMusicVolume();
		Assert.Equal(0.5f, Music.volume);
		audio.StopMusic();
		Assert.False(Music.isPlaying);
	}

	[Fact]
	public void EffectsPlayFromPoolsThatReuseIdleSources()
	{
		NewGame();
		AudioManager audio = GameManager.AudioManager;
		AudioClip shot = Clip("shot"), hum = Clip("hum");
		var emitter = new GameObject("Emitter");
		emitter.transform.position = new Vector3(3, 1, 0);

		// A source played for a transform is moved to that transform's position.
		audio.PlaySFX(shot, emitter.transform);
		Assert.Equal(emitter.transform.position, Find("audioSource_SFX").transform.position);
		audio.PlaySFX(new List<AudioClip> { hum });
		// An empty clip list adds no source. After the list call, the pool holds 2 sources
		// parented under Main Camera.
		audio.PlaySFX(new List<AudioClip>());
		Assert.Equal("Main Camera", Find("audioSource_SFX").transform.parent.name);
		Assert.Equal(2, Pool("audioSource_SFX").Length);
		// StopSFX stops only the source playing that clip, and the next play reuses that idle
		// source instead of adding a third.
		audio.StopSFX(shot);
		Assert.Equal(new[] { false, true }, Pool("audioSource_SFX").Select(s => s.isPlaying));
		audio.PlaySFX(shot);
		Assert.Equal(2, Pool("audioSource_SFX").Length);

		audio.PlayLoopingSFX(hum);
		AudioSource loop = Pool("audioSource_LoopingSFX").Single();
		Assert.Equal("GameManager", loop.transform.parent.name);
		Assert.True(loop.loop);
		// PauseAllMusic pauses the looping source, the music and the effects; ResumeAllMusic
		// brings back the loop and the music.
		audio.PauseAllMusic();
		Assert.False(loop.isPlaying || Music.isPlaying || Pool("audioSource_SFX").Any(s => s.isPlaying));
		audio.ResumeAllMusic();
		Assert.True(loop.isPlaying && Music.isPlaying);
		audio.StopLoopingSFX(hum);
		audio.StopAllMusic();
		Assert.False(loop.isPlaying || Music.isPlaying || Pool("audioSource_SFX").Any(s => s.isPlaying));

		// After Reset and a show, no audioSource_ objects remain, while the music source still
		// exists, checked through Unity's object-to-bool conversion.
		audio.Reset();
		Run("show");
		Assert.DoesNotContain(Host.Objects, o => o.name.StartsWith("audioSource_"));
		Assert.True(Music);
	}

	[Fact]
	public void SoundSwitchesMuteEffectsOrMusicAndPauseTheListener()
	{
		NewGame();
		AudioManager audio = GameManager.AudioManager;
		var posted = new List<string>();
		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.DISABLE_SOUND, s => posted.Add("off"));
		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.ENABLE_SOUND, s => posted.Add("on"));
		audio.PlaySFX(Clip("shot"));
		AudioSource effect = Pool("audioSource_SFX").Single();

		// Each of the three switch pairs posts DISABLE_SOUND and then ENABLE_SOUND, giving six
		// entries in order. Disabling sound pauses the AudioListener. Disabling effects mutes
		// existing and newly created effect sources, looping ones included, but not the music.
		audio.DisableSound();
		Assert.True(AudioListener.pause);
		audio.EnableSound();
		Assert.False(AudioListener.pause);
		audio.DisableAllSFX();
		Assert.True(effect.mute);
		audio.PlaySFX(Clip("hum"));
		audio.PlayLoopingSFX(Clip("hum"));
		Assert.True(Pool("audioSource_SFX").Concat(Pool("audioSource_LoopingSFX")).All(s => s.mute));
		Assert.False(Music.mute);
		audio.EnableAllSFX();
		audio.DisableMusic();
		Assert.False(effect.mute);
		Assert.True(Music.mute);
		audio.EnableMusic();
		Assert.False(Music.mute);
		Assert.Equal(new[] { "off", "on", "off", "on", "off", "on" }, posted);
	}

	[Fact]
	public void TheResolutionDialogAppliesSavesOrCancelsAChoice()
	{
		NewGame();
		var dialog = Find("ResolutionDialog");
		Text shown = dialog.GetComponent<Text>();

		Assert.Equal(3, GameManager.ScreenManager.availableResolutions.Count);
		// With three resolutions, the dialog opens at 1920 x 1080. Next stays at the top, and
		// three steps back stop at 800 x 480.
		Run("click ResolutionDialog SetActive true");
		Assert.Equal("1920 x 1080", shown.text);
		Run("click ResolutionDialog SelectNextResolution");
		Assert.Equal("1920 x 1080", shown.text);
		Run("click ResolutionDialog SelectPreviousResolution", "click ResolutionDialog SelectPreviousResolution", "click ResolutionDialog SelectPreviousResolution");
		Assert.Equal("800 x 480", shown.text);
		// Cancel hides the dialog and keeps the width at 1920.
		Run("click ResolutionDialog OnCancel");
		Assert.False(dialog.activeSelf);
		Assert.Equal(1920, Screen.width);

		// One step back chooses 1280 x 720, and the toggle turns fullscreen off, as the show
		// output reports. Submit then applies that choice windowed.
		Run("click ResolutionDialog SetActive true", "click ResolutionDialog SelectPreviousResolution", "toggle ResolutionDialog");
		Assert.Contains("ResolutionDialog (0.0, 0.0, 0.0) text \"1280 x 720\" toggle off", Run("show"));
		Run("click ResolutionDialog OnSubmit");
		Assert.False(dialog.activeSelf);
		Assert.Equal(1280, Screen.width);
		Assert.False(Screen.fullScreen);
		// A resolution set outside the dialog is replaced by the saved 1280 when a scene loads.
		// Booting again from prefs also restores 1280 windowed.
		Screen.SetResolution(640, 480, true);
		Run("scene Level1");
		Assert.Equal(1280, Screen.width);

		Game.Boot(prefs);
		Assert.Equal(1280, Screen.width);
		Assert.False(Screen.fullScreen);
	}

	[Fact]
	public void AResolutionIsRestoredOnlyWhenAllThreeKeysAreSaved()
	{
		// Width and height alone are not applied, so the game starts at 1920 fullscreen.
		NewGame("resolution_width=800", "resolution_height=480");

		Assert.Equal(1920, Screen.width);
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void ARecordedPathIsSavedAndThenDrawnAtOnce()
	{
		NewGame();
		// SetDraw(true) saves Level1 with its path flag set to 1. After booting again, all 112
		// dots are placed at once instead of 4.
		Find<LevelButtonLogic>("LevelButton1").SetDraw(true);
		Assert.Contains("Level1=1,0,-1,1", File.ReadAllLines(prefs));

		Game.Boot(prefs);
		Run("show");

		Assert.Equal(112, Placed(1));
	}
}
