/*
 * Data holders that pair a sound name or clip with time limits.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SELimit
{
	public string SEName;
	public float LimitTime;
}

public class SEData {
	public AudioClip clip;
	public float LimitTime;
	public float Time;
}
