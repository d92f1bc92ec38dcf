using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Passes each posted key to the handlers listening to it; a handler whose object has been
/// destroyed is dropped instead of called.
/// </summary>
public class NotificationManager
{
	Dictionary<string, List<System.Action<Component>>> listeners = new Dictionary<string, List<System.Action<Component>>>();

	public void AddListener(string key, System.Action<Component> handler)
	{
		if (!listeners.ContainsKey(key))
			listeners[key] = new List<System.Action<Component>>();
		listeners[key].Add(handler);
	}

	public void RemoveListener(string key, System.Action<Component> handler)
	{
		if (listeners.ContainsKey(key))
			listeners[key].Remove(handler);
	}

	public void PostNotification(string key, Component sender)
	{
		if (!listeners.ContainsKey(key))
			return;
		List<System.Action<Component>> handlers = listeners[key];
		// Runs over a copy, so a handler may add or remove listeners; one removed meanwhile is skipped.
		foreach (System.Action<Component> handler in handlers.ToArray())
		{
			if (!handlers.Contains(handler))
				continue;
			if (handler.Target is Object owner && owner == null)
			{
				handlers.Remove(handler);
				continue;
			}
			handler(sender);
		}
	}
}
