/*
 * The game log for the path-finding code: errors go to the engine log.
 */
using UnityEngine;

public sealed class GDebug
{
	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
