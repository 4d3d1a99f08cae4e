using UnityEngine;

// 英雄的恢复状态：recoverEndTime 之前英雄在恢复中，每秒恢复 recoverPercent 比例的生命
public class HeroState
{
    public CryptoIntVar totalHp;
    public float recoverPercent;
    public int recoverEndTime;
    public bool isInRecover;

    public bool isHealth
    {
        get { return recoverTime <= 0; }
    }

    // 剩余的恢复时间（秒）
    public int recoverTime
    {
        get { return Mathf.Max(0, recoverEndTime - (int)DalteRen.instance.GetServerTime()); }
    }

    // 已恢复的比例，完全恢复需要 1 / recoverPercent 秒
    public float ratio
    {
        get { return Mathf.Clamp01(1.0f - recoverTime * recoverPercent); }
    }
}
