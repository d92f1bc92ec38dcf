/*
 * Plays game audio through a single music AudioSource and two AudioSourceMulti sources, one for
 * one-shot sound effects and one for looping ones. Each source is created lazily on the first call
 * that needs it. The disable flags are copied onto a source's mute whenever something is played,
 * so a muted category stays silent for later clips too. Pause, stop and resume calls go to
 * whichever sources exist, and the enable/disable methods also post notifications through
 * GameManager.
 */
using UnityEngine;
using System.Collections.Generic;
using GameSFlow;

public class AudioManager : MonoBehaviour
{
	//the main audio sources - music, general sfx and looping sfx
	AudioSource m_AudioSourceMusic;	
	AudioSourceMulti m_AudioSourceSFX;
	AudioSourceMulti m_AudioSourceLoopingSFX;
	
	//used to disable sounds alltogether
	bool disableMusic;
	bool disableSFX;
	
	//private variables that hold the volume amount
	//this is done so that sounds can modify the overall volume for the duration of the playing track  
	float m_MusicVolume = 0.5f;
	float m_SFXVolume = 0.5f;
	
	public bool IsMusicDisable {
		get { return disableMusic; }
		set { disableMusic = value; }
	}
	
	public bool IsSFXDisable {
		get { return disableSFX; }
		set { disableSFX = value; }
	}

	void Start() {
	}

	//generic function to play a piece of music
	public void PlayMusic(AudioClip music) {
		PlayMusic (music, m_MusicVolume);
	}
	public void PlayMusic(AudioClip music, float volume){
		PlayMusic(music, volume, 0f);
	}
	/// <summary>
	/// If the clip is already loaded, it restarts from the beginning, and volume and atSeconds are
	/// ignored. Otherwise the music source is created on first use as a child of this object, or
	/// reused and renamed, and then set up again. For example, PlayMusic(clip) ends here with
	/// volume 0.5 and atSeconds 0.
	/// </summary>
	public void PlayMusic(AudioClip music, float volume, float atSeconds){
		if (music != null) {
			if (m_AudioSourceMusic != null && music == m_AudioSourceMusic.clip) {
				m_AudioSourceMusic.Stop();
				m_AudioSourceMusic.Play();
			}else{
				GameObject audioSourceGO;
				if(m_AudioSourceMusic == null){
					audioSourceGO = new GameObject("AudioSource_Music_"+music);
					audioSourceGO.transform.parent = gameObject.transform;
					m_AudioSourceMusic = audioSourceGO.AddComponent<AudioSource>();
				}else{
					audioSourceGO = m_AudioSourceMusic.gameObject;
					audioSourceGO.name = "AudioSource_Music_"+music;
				}
				
				m_AudioSourceMusic.clip = music;
				m_AudioSourceMusic.volume = volume;
				m_AudioSourceMusic.loop = true;
				m_AudioSourceMusic.outputAudioMixerGroup = musicMixer;
				// Reads the flag each time, so a new track started while music is disabled stays
				// silent.
				m_AudioSourceMusic.mute = IsMusicDisable;
				m_AudioSourceMusic.time = atSeconds;
				m_AudioSourceMusic.Play();
			}
		}
	}

	//pause the current piece of music
	public void PauseMusic() {
		if (m_AudioSourceMusic != null) {
			m_AudioSourceMusic.Pause();
		}
	}

	//resume the current piece of music
	public void resumeMusic() {
		// Play is called only when the source is not playing, so calling this during playback does
		// not restart the track.
		if (m_AudioSourceMusic != null && m_AudioSourceMusic.isPlaying == false){
			m_AudioSourceMusic.Play();
			m_AudioSourceMusic.loop = true;
		}
	}
	
	//stop the current piece of music
	public void StopMusic() {
		Debug.Log("Stopping music!");
		if (m_AudioSourceMusic != null) {
			m_AudioSourceMusic.Stop();
		}
	}

	//stop the current looping sfx
	public void StopLoopingSFX() {
		if (m_AudioSourceLoopingSFX != null) {
			m_AudioSourceLoopingSFX.Stop();
		}
	}

	/// <summary>
	/// Stops only the given clip on the looping source. The overload without a clip stops the whole
	/// looping source.
	/// </summary>
	public void StopLoopingSFX(AudioClip sfx) {
		if (m_AudioSourceLoopingSFX != null) {
			m_AudioSourceLoopingSFX.Stop(sfx);
		}
	}

	//play sfx function - non looping is default
	public void PlaySFX(AudioClip sfx) {
		PlaySFX (sfx, m_SFXVolume);
	}

	public void PlaySFX(List<AudioClip> sfxList) {
		PlaySFX (sfxList, m_SFXVolume);
	}
	
	/// <summary>
	/// The int overload of Random.Range excludes its upper bound, so a list of 3 yields index 0, 1
	/// or 2. An empty list plays nothing.
	/// </summary>
	public void PlaySFX(List<AudioClip> sfxList, float volume) {
		if (sfxList.Count > 0) {
			PlaySFX (sfxList [Random.Range (0, sfxList.Count)], volume);
		}
	}

	public void PlaySFX(AudioClip sfx, Transform emitter) {
		PlaySFX (sfx, m_SFXVolume, 0f, emitter);
	}

	public void PlaySFX(AudioClip sfx, float volume) {
		// With no emitter given, Camera.main is used as the sound's position.
		PlaySFX(sfx, volume, 0f, Camera.main.transform);
	}

	public void PlaySFX(AudioClip sfx, float volume, Transform emitter) {
		PlaySFX(sfx, volume, 0f, emitter);
	}

	public void PlaySFX(AudioClip sfx, float volume, float delay, Transform emitter) {
		if (sfx != null) {
			// The one-shot SFX source is parented to the main camera, while the looping source is
			// parented under this manager.
			if (m_AudioSourceSFX == null) {
				GameObject audioSourceGO = new GameObject ("audioSource_SFX");
				audioSourceGO.transform.parent = Camera.main.transform;
				m_AudioSourceSFX = audioSourceGO.AddComponent<AudioSourceMulti>();
			}
			// Both properties are set again on every call because one shared source serves all
			// one-shot effects.
			m_AudioSourceSFX.Looping = false;
			m_AudioSourceSFX.Mute = IsSFXDisable;
			m_AudioSourceSFX.Play (sfx, volume, delay, emitter);
		}
	}

	//play sfx looping - loops until you stop the sfx 
	public void PlayLoopingSFX(AudioClip sfx, float volume = 1f) {
		PlayLoopingSFX (sfx, Camera.main.transform, volume);
	}

	public void PlayLoopingSFX(AudioClip sfx, Transform emitter, float volume = 1f) {
		if (sfx != null) {
			if (m_AudioSourceLoopingSFX == null) {
				GameObject audioSourceGO = new GameObject ("audioSource_LoopingSFX");
				audioSourceGO.transform.parent = transform;
				m_AudioSourceLoopingSFX = audioSourceGO.AddComponent<AudioSourceMulti>();
			}

			m_AudioSourceLoopingSFX.Looping = true;
			m_AudioSourceLoopingSFX.Mute = IsSFXDisable;
			m_AudioSourceLoopingSFX.Play (sfx, volume, 0f, emitter);
		}
	}
	
	//pause sfx
	public void PauseSFX(bool paused) {
		if (m_AudioSourceSFX != null) {
			m_AudioSourceSFX.Pause (paused);
		}
	}
	
	//pause looping sfx
	public void PauseLoopingSFX(bool paused) {
		if (m_AudioSourceLoopingSFX != null) {
			m_AudioSourceLoopingSFX.Pause (paused);
		}
	}

	//stop playing sfx
	public void StopSFX(AudioClip sfx) {
		if (m_AudioSourceSFX != null) {
			m_AudioSourceSFX.Stop(sfx);
		}
	}

	public void StopSFX() {
		if (m_AudioSourceSFX != null) {
			m_AudioSourceSFX.Stop();
		}
	}

	//set the volume to the default
	public void ResetMusicVolume() {
		if (m_AudioSourceMusic != null) {
			m_AudioSourceMusic.volume = m_MusicVolume;
		}
	}

	//allow for the changing of the audio source music volume - so you can fade in or out
	public void SetMusicVolume(float volume) {
		if (m_AudioSourceMusic != null) {
			m_AudioSourceMusic.volume = volume;
		}
	}

	//stop music, looping sfx and sfx
	public void StopAllMusic() {
		StopMusic ();
		StopLoopingSFX ();
		StopSFX ();
	}

	//pause music, looping sfx and sfx
	public void PauseAllMusic() {
		PauseMusic ();
		PauseLoopingSFX (true);
		PauseSFX (true);
	}

	//resume music, looping sfx and sfx
	public void ResumeAllMusic() {
		resumeMusic ();
		PauseLoopingSFX (false);
		PauseSFX (false);
	}

	//destroy the sfx audio sources
	public void Reset() {
		// Unity objects convert to false once destroyed or unassigned. The fields are cleared so
		// that the next PlaySFX or PlayLoopingSFX builds a fresh source. The music source is left
		// alone.
		if (m_AudioSourceLoopingSFX) {
			Destroy(m_AudioSourceLoopingSFX.gameObject);
			m_AudioSourceLoopingSFX = null;
		}

		if (m_AudioSourceSFX) {
			Destroy(m_AudioSourceSFX.gameObject);
			m_AudioSourceSFX = null;
		}
	}
	
	[HideInInspector]
	public bool isSoundEnabled = true;
	
	public void DisableSound()
	{
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.DISABLE_SOUND, this);
		isSoundEnabled = false;
		// AudioListener.pause halts every audio source in the scene, not only the ones this
		// manager created.
		AudioListener.pause = true;
	}
	
	public void EnableSound()
	{
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.ENABLE_SOUND, this);
		isSoundEnabled = true;
		AudioListener.pause = false;
	}
	
	public UnityEngine.Audio.AudioMixerGroup musicMixer;
	public UnityEngine.Audio.AudioMixerGroup sfxMixer;
	
	//------------------------------------
	// NEW FUNCTIONS
	//------------------------------------
	
	public void DisableAllSFX() {
		IsSFXDisable = true;
		// Searches the scene's AudioSources and leaves out the music source, so only music stays
		// audible. The flag set above mutes effects played later.
		List<AudioSource> all = new List<AudioSource>(FindObjectsOfType<AudioSource>());
		if (m_AudioSourceMusic != null) {
			all.Remove(m_AudioSourceMusic);
		}
		all.ForEach(x => x.mute = true);
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.DISABLE_SOUND, this);
	}
	
	public void EnableAllSFX() {
		IsSFXDisable = false;
		List<AudioSource> all = new List<AudioSource>(FindObjectsOfType<AudioSource>());
		if (m_AudioSourceMusic != null) {
			all.Remove(m_AudioSourceMusic);
		}
		all.ForEach(x => x.mute = false);
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.ENABLE_SOUND, this);
	}
	
	/// <summary>
	/// Posts the same DISABLE_SOUND key as the SFX and global methods, so listeners cannot tell
	/// which category changed from the key alone.
	/// </summary>
	public void DisableMusic() {
		IsMusicDisable = true;
		if (m_AudioSourceMusic != null) {
			m_AudioSourceMusic.mute = true;
		}
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.DISABLE_SOUND, this);
	}
	
	public void EnableMusic() {
		IsMusicDisable = false;
		if (m_AudioSourceMusic != null) {
			m_AudioSourceMusic.mute = false;
		}
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.ENABLE_SOUND, this);
	}
}
