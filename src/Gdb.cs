/*
 * Wraps Unity's Debug logging in static calls that do nothing while IsDebug is false. L, E and W
 * are Conditional, so their call sites are compiled out unless one of the listed symbols is
 * defined. U has no such attribute, so it stays in every build but is still gated by the flag.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;


public sealed class Gdb
{
	/// <summary>
	/// Starts true, so logging is on until IsDebug is set false; every method reads this one shared
	/// flag.
	/// </summary>
	static bool mIsDebug = true;

	public static bool IsDebug
	{
		get { return mIsDebug; } set { mIsDebug = value; }
	}

#region base
	//调试打印日志
	[Conditional("DALTEREN_LOG"), Conditional("UNITY_STANDALONE_WIN"), Conditional("UNITY_EDITOR")]
	public static void L(object message)
	{
		if (!mIsDebug) return;
		Debug.Log(message);
	}


	[Conditional("UNITY_EDITOR"), Conditional("DALTEREN_LOG"), Conditional("UNITY_STANDALONE_WIN")]
	public static void E(object message)
	{
		if (!mIsDebug) return;
		Debug.LogError(message);
	}

	[Conditional("DALTEREN_LOG"), Conditional("UNITY_STANDALONE_WIN"), Conditional("UNITY_EDITOR")]
	public static void E(object message, Object context)
	{
		if (!mIsDebug) return;
		Debug.LogError(message, context);
	}

	[Conditional("DALTEREN_LOG"), Conditional("UNITY_EDITOR"), Conditional("UNITY_STANDALONE_WIN")]
	public static void W(object message)
	{
		if (!mIsDebug) return;
		Debug.LogWarning(message);
	}

	[Conditional("UNITY_EDITOR"), Conditional("UNITY_STANDALONE_WIN"), Conditional("DALTEREN_LOG")]
	public static void W(object message, Object context)
	{
		if (!mIsDebug) return;
		Debug.LogWarning(message, context);
	}

	/// <summary>
	/// 发布版本需要打印的日志
	/// </summary>
	public static void U(object message)
	{
		// This is the only method with no Conditional attribute, so it is the only one that runs
		// in builds without those symbols.
		if (!mIsDebug) return;
		Debug.Log(message);
	}

	#endregion
}
