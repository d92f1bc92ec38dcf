/*
 * Drives the game from text commands read from standard input, one a line, printing whatever each
 * one returns. Main calls Boot before reading anything: Boot clears the host, names the two
 * layers, lists the screen sizes, hands scene building to Scenes.Build and loads Start with one
 * frame. Run splits a line into words, reads every word after the first as a number and acts on
 * the first word. Most commands then advance one frame of FrameTime. Click reaches a handler by
 * reflection, and Show prints the active objects depth-first from the roots.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game: starts it on the Start scene, runs frames at 60 a second
/// and turns commands, one a line, into the player's and the device's input.
/// </summary>
public static class Game
{
	public const float FrameTime = 1f / 60f;

	static void Main(string[] args)
	{
		// With no argument, the preferences go to PlayerPrefs.txt in the working directory.
		Boot(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
		string line;
		// ReadLine gives null at the end of input, which ends the program.
		while ((line = System.Console.ReadLine()) != null)
			System.Console.Write(Run(line));
	}

	public static void Boot(string prefsPath)
	{
		Host.Clear();
		Host.PrefsPath = prefsPath;
		// InputManager looks this layer up by the name KasztanInput, so the name must match.
		Host.LayerNames[Scenes.KasztanInputLayer] = "KasztanInput";
		Host.LayerNames[Scenes.ObstacleLayer] = "Obstacle";
		Screen.resolutions = new[] { Size(800, 480), Size(1280, 720), Size(1280, 720), Size(1920, 1080) };
		Host.SceneBuilder = Scenes.Build;
		Host.Load("Start");
		Host.Frame(FrameTime);
	}

	static Resolution Size(int width, int height)
	{
		return new Resolution { width = width, height = height, refreshRate = 60 };
	}

	/// <summary>Runs one command; returns what it prints.</summary>
	public static string Run(string line)
	{
		// Removing empty entries lets repeated spaces pass; a blank line returns at once and runs
		// no frame.
		string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		// Each word after the first becomes an invariant-culture float, and a word that is not a
		// number becomes 0. For example, "touch 100 200 x" gives 100, 200, 0.
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0).ToArray();
		string output = "";
		switch (words[0])
		{
			case "touch":
				// Numbers are taken in pairs as finger positions, and an odd last one is dropped:
				// "touch 1 2 3" gives one finger at (1, 2).
				Host.SetFingers(Enumerable.Range(0, numbers.Length / 2).Select(i => new Vector2(numbers[2 * i], numbers[2 * i + 1])).ToArray());
				break;
			case "release":
				Host.SetFingers();
				break;
			case "tilt":
				// Needs two numbers; with fewer, the array index throws IndexOutOfRangeException.
				Host.Tilt(new Vector3(numbers[0], numbers[1], 0));
				break;
			case "wait":
				// Together with the frame at the end of Run, this makes the rounded number of
				// frames: "wait 0.5" runs 29 here plus 1 there, which is 30. "wait 0" still runs
				// one.
				for (int i = 1; i < System.Math.Round(numbers[0] / FrameTime); i++)
					Host.Frame(FrameTime);
				break;
			case "click":
				output = Click(words[1], words[2], words.Length > 3 ? words[3] : null);
				break;
			case "toggle":
				output = TapToggle(words[1]);
				break;
			case "scene":
				// A third word "return" sets the scene manager's returnToMenu flag.
				GameManager.SceneManager.LoadScene(words[1], words.Length > 2 && words[2] == "return");
				break;
			case "post":
				GameManager.NotificationManager.PostNotification(words[1], null);
				break;
			case "pause":
			case "resume":
				// Gives true for pause and false for resume, the flag that
				// GameManager.OnApplicationPause takes.
				Host.Send("OnApplicationPause", words[0] == "pause");
				break;
			case "show":
				// The frame runs before printing, so the output shows this frame's state;
				// returning here skips the frame at the end of Run.
				Host.Frame(FrameTime);
				return Show();
			default:
				// An unknown command runs no frame.
				return "unknown command: " + words[0] + "\n";
		}
		Host.Frame(FrameTime);
		return output;
	}

	// The call that a UI button is wired to: a public method of the object or one of its components.
	static string Click(string objectName, string methodName, string argument)
	{
		// Only the first object of that name is searched, so a second object with the same name
		// can't be clicked.
		GameObject go = Host.Objects.FirstOrDefault(o => o.name == objectName);
		if (go == null)
			return "no object " + objectName + "\n";
		// The GameObject itself is tried before its components, in component order, and the first
		// one that has a match is the one invoked.
		foreach (object target in new object[] { go }.Concat(go.GetComponents<Component>()))
		{
			// Matches by name and parameter count only: 0 without an argument, 1 with one.
			MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
			if (method == null)
				continue;
			// Converts the text to the parameter's type, so "2.5" becomes a float and "true" a
			// bool; a type that can't be converted throws.
			object[] args = argument == null ? null : new[] { System.Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			method.Invoke(target, args);
			return "";
		}
		return "no method " + methodName + " on " + objectName + "\n";
	}

	// The player's tap on a UI toggle: it flips the toggle's state.
	static string TapToggle(string objectName)
	{
		// Skips objects of that name that have no Toggle and takes the first one that has.
		Toggle toggle = Host.Objects.Where(o => o.name == objectName).Select(o => o.GetComponent<Toggle>()).FirstOrDefault(t => t);
		if (toggle == null)
			return "no toggle " + objectName + "\n";
		toggle.isOn = !toggle.isOn;
		return "";
	}

	/// <summary>The active objects, as a tree, with their position and what they show.</summary>
	public static string Show()
	{
		var text = new StringBuilder();
		// Only root objects start a walk; children are reached through the recursion.
		foreach (GameObject root in Host.Objects.Where(o => o.transform.parent == null))
			Show(root, "", text);
		return text.ToString();
	}

	static void Show(GameObject go, string indent, StringBuilder text)
	{
		// Returning here hides the object's whole subtree, because its children are never visited.
		if (!go.activeSelf)
			return;
		text.Append(indent + go.name + " " + go.transform.position);
		foreach (Component c in go.GetComponents<Component>())
		{
			// The else-if chain lets each component add at most one part, and an empty label adds
			// none.
			if (c is Text label && label.text != "")
				text.Append(" text \"" + label.text + "\"");
			else if (c is SpriteRenderer sprite && sprite.enabled && sprite.sprite)
				text.Append(" sprite " + sprite.sprite.name);
			else if (c is LineRenderer line)
				text.Append(" line " + string.Join(" - ", Enumerable.Range(0, line.positionCount).Select(i => (Vector2)line.GetPosition(i))));
			else if (c is ParticleEmitter emitter)
				text.Append(" particles placed " + emitter.particles.Count(p => p.position.x < 5000));
			else if (c is AudioSource source && source.isPlaying)
				text.Append(" playing " + source.clip.name + (source.mute ? " muted" : ""));
			else if (c is Toggle toggle)
				text.Append(" toggle " + (toggle.isOn ? "on" : "off"));
			else if (c is Button button && (!button.enabled || !button.interactable))
				text.Append(" button off");
		}
		text.AppendLine();
		// Each level of depth adds two spaces of indent.
		foreach (Transform child in go.transform)
			Show(child.gameObject, indent + "  ", text);
	}
}
