/*
 * The game log for broken assumptions: an assertion message goes to the engine log as an error.
 */
using UnityEngine;

public sealed class Debugger
{
	public static void LogAssert(object message)
	{
		Debug.LogError("Assert: " + message);
	}
}
