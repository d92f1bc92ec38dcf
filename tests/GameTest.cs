using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's scenes on a PlayerPrefs file of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();

	protected void NewGame(params string[] savedLines)
	{
		File.WriteAllLines(prefs, savedLines);
		Game.Boot(prefs);
		Game.Run("show");
	}

	protected string Run(params string[] commands)
	{
		return string.Concat(commands.Select(Game.Run));
	}

	protected static GameObject Find(string name)
	{
		return Host.Objects.First(o => o.name == name);
	}

	protected static T Find<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, expected + " != " + actual);
	}

	protected static GameObject Child(string parent, string child)
	{
		return Find(parent).transform.Find(child).gameObject;
	}

	// The dots of a map path that stand on the map (unused ones are parked far off it).
	protected static int Placed(int level)
	{
		return Find("MapPath" + level).GetComponentInChildren<ParticleEmitter>().particles.Count(p => p.position.x < 5000);
	}

	protected static AudioSource Music
	{
		get { return Find("GameManager").transform.Cast<Transform>().Select(t => t.GetComponent<AudioSource>()).First(s => s); }
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}
}
