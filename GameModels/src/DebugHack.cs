using UnityEngine;

/// <summary>
/// Reports problems found in server data while developing.
/// </summary>
public static class DebugHack
{
	public static void Alert(string source, string message, string title)
	{
		Debug.LogError(title + ": " + message);
	}
}
