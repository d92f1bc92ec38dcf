/*
 * Passes each message unchanged to Debug.Log.
 */
using UnityEngine;

public static class DebugLogger
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
