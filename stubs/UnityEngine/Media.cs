// Stand-in for the Unity engine's sound and pictures: they keep their state and play or draw
// nothing. Clips, sprites and materials are blank named objects.
using System.Linq;

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Vector2 mainTextureScale = Vector2.one;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		bool paused;
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool mute;
		public float time;
		public Audio.AudioMixerGroup outputAudioMixerGroup;

		public bool isPlaying
		{
			get { return playing && !paused; }
		}

		// Play after Pause goes on from where it stopped.
		public void Play()
		{
			playing = true;
			paused = false;
		}

		/// <summary>
		/// Plays at once, ignoring the delay, unlike Unity, which waits that many seconds.
		/// </summary>
		public void PlayDelayed(float delay)
		{
			Play();
		}

		public void Stop()
		{
			playing = paused = false;
			time = 0;
		}

		public void Pause()
		{
			paused = playing;
		}

		public void UnPause()
		{
			paused = false;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Rendering.ShadowCastingMode shadowCastingMode;
		public bool receiveShadows;
		public bool useLightProbes;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];

		public int positionCount
		{
			get { return positions.Length; }
		}

		/// <summary>
		/// Does nothing here; Unity sets the line's start and end widths.
		/// </summary>
		public void SetWidth(float start, float end) { }

		public void SetVertexCount(int count)
		{
			positions = new Vector3[count];
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}
	}

	public class ParticleRenderer : Renderer { }

	public struct Particle
	{
		public Vector3 position;
		public Color color;
		public float size;
	}

	// The legacy particle emitter: it holds the particles that the script places.
	public class ParticleEmitter : Component
	{
		Particle[] live = new Particle[0];
		public bool emit = true;
		public bool useWorldSpace = true;

		public int particleCount
		{
			get { return live.Length; }
		}

		public Particle[] particles
		{
			get { return (Particle[])live.Clone(); }
			set { live = (Particle[])value.Clone(); }
		}

		public void ClearParticles()
		{
			live = new Particle[0];
		}

		public void Emit(int count)
		{
			live = live.Concat(new Particle[count]).ToArray();
		}
	}

	public class EllipsoidParticleEmitter : ParticleEmitter { }

	public class ParticleSystem : Component
	{
		public int maxParticles = 1000;
	}
}
