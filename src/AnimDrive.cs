/*
 * Serializable data classes that name animation clips. AnimationStat gives one clip name and one
 * frame rate per action, while AnimDirect and AnimDirect16 give one name per facing direction,
 * five and nine respectively.
 */
using UnityEngine;

[System.Serializable]
public class AnimationStat
{
    public string Idle;
    public string Walk;
    public string Attack1;
    public string Attack2;
    public string StandBy;

    /// <summary>
    /// Each frame rate is 8 unless serialized data sets another value.
    /// </summary>
    public int IdleFrameRate = 8;
    public int WalkFrameRate = 8;
    public int Attack1FrameRate = 8;
    public int Attack2FrameRate = 8;
    public int StandByFrameRate = 8;
}

[System.Serializable]
public class AnimDirect
{
	public string Up;
	public string RightUp;
	public string Right;
	public string RightDown;
	public string Down;
}

[System.Serializable]
public class AnimDirect16
{
	public string Up;
	public string RightUp01;
	public string RightUp02;
	public string RightUp03;
	public string Right;
	public string RightDown01;
	public string RightDown02;
	public string RightDown03;
	public string Down;
}
