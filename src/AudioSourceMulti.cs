using System.Collections.Generic;
using UnityEngine;

namespace GameSFlow
{
	/// <summary>
	/// A pool of AudioSources on its own object, moved to the emitter of each sound; an idle source
	/// is reused before another is added.
	/// </summary>
	public class AudioSourceMulti : MonoBehaviour
	{
		public bool Looping;
		public bool Mute;

		List<AudioSource> sources = new List<AudioSource>();

		public void Play(AudioClip clip, float volume, float delay, Transform emitter)
		{
			transform.position = emitter.position;
			AudioSource source = sources.Find(s => !s.isPlaying);
			if (source == null)
			{
				source = gameObject.AddComponent<AudioSource>();
				sources.Add(source);
			}
			source.clip = clip;
			source.volume = volume;
			source.loop = Looping;
			source.mute = Mute;
			source.PlayDelayed(delay);
		}

		public void Stop()
		{
			sources.ForEach(s => s.Stop());
		}

		public void Stop(AudioClip clip)
		{
			sources.FindAll(s => s.clip == clip).ForEach(s => s.Stop());
		}

		public void Pause(bool paused)
		{
			foreach (AudioSource source in sources)
			{
				if (paused)
					source.Pause();
				else
					source.UnPause();
			}
		}
	}
}
