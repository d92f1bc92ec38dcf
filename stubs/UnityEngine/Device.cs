// Stand-in for the Unity engine's device side: Time, Application, Debug, Input (touches and
// tilt), Screen, the orthographic Camera and PlayerPrefs (kept in a text file, "key=value" a line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// The engine loads the scene at the end of the frame.
		public static void LoadLevel(string name)
		{
			Host.LoadAtFrameEnd(name);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			// Writes to standard output; Unity sends these to its console and log file. LogError
			// here only adds an "Error: " prefix on the same output.
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Vector2[] fingers = new Vector2[0];
		static Vector2[] previous = new Vector2[0];

		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get; private set; } = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		// Works out each finger's phase from where the fingers were the frame before; a lifted
		// finger is reported once, as Ended, at its last position.
		internal static void Advance()
		{
			var list = new List<Touch>();
			for (int i = 0; i < Math.Max(fingers.Length, previous.Length); i++)
			{
				if (i >= fingers.Length)
				{
					// fingerId here is the slot index in the host's list, while Unity keeps one id
					// per finger for the life of the touch.
					list.Add(new Touch { fingerId = i, position = previous[i], phase = TouchPhase.Ended });
					continue;
				}
				bool held = i < previous.Length;
				Vector2 delta = held ? fingers[i] - previous[i] : Vector2.zero;
				TouchPhase phase = !held ? TouchPhase.Began : delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
				list.Add(new Touch { fingerId = i, position = fingers[i], deltaPosition = delta, phase = phase });
			}
			touches = list.ToArray();
			previous = fingers;
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }

		/// <summary>The device's resolutions, set by the host.</summary>
		public static Resolution[] resolutions { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		internal static void Reset()
		{
			// Every run starts at a fixed 1024 x 768 full screen with no resolutions, while Unity
			// reports the device's real screen.
			SetResolution(1024, 768, true);
			resolutions = new Resolution[0];
		}

		static Screen()
		{
			Reset();
		}
	}

	// Orthographic only.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
		}

		float HalfWidth
		{
			get { return orthographicSize * Screen.width / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * HalfWidth, c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / HalfWidth / 2 + 0.5f, (position.y - c.y) / orthographicSize / 2 + 0.5f, position.z - c.z);
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(Host.PrefsPath))
					{
						foreach (string line in File.ReadAllLines(Host.PrefsPath).Where(l => l.Contains('=')))
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out string value) && int.TryParse(value, out int result) ? result : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
		}

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(Host.PrefsPath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
