/*
 * Draws a level's map path as black particles placed along the bezier curve of a child PolyBezier,
 * using a hidden legacy ellipsoid emitter made in Awake. EnablePath either calls DrawPoints, which
 * places every group at once, or starts the DrawPointsAnimation coroutine, which reveals one group
 * per wait. While it runs, the coroutine posts start, update and complete notifications, and each
 * update carries lastPathElement to listeners such as ScrollCenter. Particles are handled
 * objectcount at a time, each group being a short run along the curve followed by a larger gap.
 * Awake must run before any drawing, since it sets both the curve and the emitter.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Rendering;

public class MapPathRenderer : MonoBehaviour
{
	public Material particleMaterial;

	public int particlesCount = 150;

	public float particleSize = 1f;

	public int objectcount = 4;

	public float lineParticleDensity = 3f;

	public float secondToShowNewPart = 1f;

	/// <summary>
	/// Emitter made by GenerateEmitter; DisablePath checks it before use.
	/// </summary>
	private ParticleEmitter particle;

	public bool showAnimation;

	private BezierComplex bezier;

	private Particle[] m_Particles;

	private ScrollCenter _scrollCenter;

	/// <summary>
	/// World position of the newest particle placed by the animation, read by PATH_DRAW_UPDATE
	/// listeners.
	/// </summary>
	[HideInInspector]
	public Vector2 lastPathElement;

	public int NrLv
	{
		get
		{
			// Level number from the digits of the object's name, with every non-digit removed, so
			// "Level12" gives 12.
			return Convert.ToInt32(Regex.Replace(gameObject.name, "\\D", string.Empty));
		}
	}

	private void Awake()
	{
		// Overrides any inspector value, so animated groups appear 0.1 s apart.
		secondToShowNewPart = 0.1f;
		bezier = GetComponentInChildren<PolyBezier>().bez;
		GenerateEmitter();
	}

	private void Start()
	{
		_scrollCenter = GameObject.Find("MapScrollContainer").GetComponent<ScrollCenter>();
	}

	private void GenerateEmitter()
	{
		if (!particle)
		{
			GameObject emitterObject = new GameObject("EllipsoidParticleEmitter");
			// Hidden in the hierarchy and not saved with the scene.
			emitterObject.hideFlags = HideFlags.HideAndDontSave;
			emitterObject.transform.parent = transform;
			emitterObject.transform.localPosition = Vector3.zero;
			particle = emitterObject.AddComponent<EllipsoidParticleEmitter>();
			// Local space, so curve points assigned as positions move with this object.
			particle.useWorldSpace = false;
			ParticleRenderer particleRenderer = emitterObject.AddComponent<ParticleRenderer>();
			particleRenderer.shadowCastingMode = ShadowCastingMode.Off;
			particleRenderer.receiveShadows = false;
			particleRenderer.useLightProbes = false;
			particleRenderer.material = particleMaterial;
		}
	}

	private void Update()
	{
	}

	public void DrawPoints()
	{
		float startTime = 0f;
		particle.ClearParticles();
		// Emits the whole count once and stops emitting, so the array read back is a fixed set of
		// particles to reposition.
		particle.Emit(particlesCount);
		particle.emit = false;
		int particleCount = particle.particleCount;
		m_Particles = particle.particles;
		// Example: 150 particles, objectcount 4 and density 3 give div 37, smallStep 1/450 and
		// largeStep 1/37. Each group advances time by about 0.0359, so 28 groups (112 particles)
		// fall before time reaches 1, and the rest stay parked.
		int div = particleCount / objectcount;
		float smallStep = 1f / (particleCount * lineParticleDensity);
		float largeStep = 1f / div;
		for (int i = 0; i < m_Particles.Length; i++)
		{
			// Parks every particle at (5000, 5000), out of view. This covers groups past the
			// curve's end and the remainder when the count is not a multiple of objectcount.
			m_Particles[i].position = new Vector3(5000f, 5000f, 0f);
			m_Particles[i].color = Color.black;
			m_Particles[i].size = particleSize;
		}
		for (int j = 0; j < div; j++)
		{
			int max = Mathf.Clamp(j * objectcount + objectcount, 0, particleCount);
			for (int k = j * objectcount; k < max; k++)
			{
				Vector3 position = new Vector3(5000f, 5000f, 0f);
				// Times at or beyond 1 keep the parked position.
				if (startTime >= 0f && startTime < 1f)
				{
					position = bezier.GetPointAtTime(startTime);
				}
				position.z = 0.1f;
				m_Particles[k].position = position;
				m_Particles[k].size = particleSize;
				m_Particles[k].color = Color.black;
				startTime += smallStep;
			}
			startTime += largeStep;
		}
		// Assigning the array back applies the new positions to the emitter.
		particle.particles = m_Particles;
	}

	public IEnumerator DrawPointsAnimation()
	{
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.PATH_DRAW_START, this);
		float startTime = 0f;
		particle.ClearParticles();
		particle.Emit(particlesCount);
		particle.emit = false;
		int numParticlesAlive = particle.particleCount;
		m_Particles = particle.particles;
		int div = numParticlesAlive / objectcount;
		float smallStep = 1f / (numParticlesAlive * lineParticleDensity);
		float largeStep = 1f / div;
		for (int startInit = 0; startInit < m_Particles.Length; startInit++)
		{
			m_Particles[startInit].position = new Vector3(5000f, 5000f, 0f);
			m_Particles[startInit].color = Color.black;
			m_Particles[startInit].size = particleSize;
		}
		Vector2 lastPos = Vector2.zero;
		for (int divIt = 0; divIt < div; divIt++)
		{
			int max = Mathf.Clamp((divIt + 1) * objectcount, 0, numParticlesAlive);
			// Runs to the end of the array, parking every particle after the current group.
			// Earlier groups keep their positions, so each pass shows one more group.
			for (int i = divIt * objectcount; i < numParticlesAlive; i++)
			{
				// Time advances only for placed points, and unlike DrawPoints a time of exactly 1
				// is still drawn.
				if (i >= max || startTime < 0f || startTime > 1f)
				{
					m_Particles[i].position = new Vector3(5000f, 5000f, 0f);
					m_Particles[i].color = Color.black;
					m_Particles[i].size = particleSize;
				}
				else
				{
					Vector3 pointAtTime = bezier.GetPointAtTime(startTime);
					pointAtTime.z = 0.1f;
					m_Particles[i].position = pointAtTime;
					m_Particles[i].color = Color.black;
					m_Particles[i].size = particleSize;
					startTime += smallStep;
					lastPos = pointAtTime;
				}
			}
			startTime += largeStep;
			// Skipped while lastPos is zero, that is, before any point is placed or when the
			// newest point is at the local origin.
			if (lastPos.sqrMagnitude > float.Epsilon)
			{
				// Adds this object's position to the local curve point, without rotation or scale.
				lastPathElement = (Vector2)transform.position + lastPos;
				GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.PATH_DRAW_UPDATE, this);
			}
			particle.particles = m_Particles;
			yield return new WaitForSeconds(secondToShowNewPart);
		}
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.PATH_DRAW_COMPLETE, this);
	}

	/// <summary>
	/// Stops and clears the particles without touching the curve, so a later EnablePath can redraw.
	/// </summary>
	public void DisablePath()
	{
		if (particle)
		{
			particle.emit = false;
			particle.ClearParticles();
		}
	}

	public void EnablePath(bool withAnimation = false)
	{
		if (withAnimation)
		{
			StartCoroutine(DrawPointsAnimation());
		}
		else
		{
			DrawPoints();
		}
	}

	/// <summary>
	/// Refreshes the curve reference in the editor whenever a child PolyBezier exists.
	/// </summary>
	public void OnValidate()
	{
		if (GetComponentInChildren<PolyBezier>())
		{
			bezier = GetComponentInChildren<PolyBezier>().bez;
		}
	}

	[ContextMenu("KillOldPs")]
	public void KillOldParticles()
	{
		// Editor helper: takes the max-particle count from a child ParticleSystem, then destroys
		// that system's whole GameObject immediately.
		ParticleSystem oldSystem = GetComponentInChildren<ParticleSystem>();
		if (oldSystem)
		{
			particlesCount = oldSystem.maxParticles;
			DestroyImmediate(oldSystem.gameObject);
		}
	}
}
