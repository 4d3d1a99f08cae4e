/*
 * Plays AnimSlime for AnimTime seconds through AEffect's Play and returns the object to the pool
 * when it ends.
 */
using UnityEngine;

public class SlimeAttackEffect : AEffect
{
    public const string SlimeName = "SlimeAttack";

    public string AnimSlime = "SlimeAttack";
    public float AnimTime = 1f;

    public override void Play()
    {
        Play(AnimSlime, false, AnimTime, OnAnimEnd);
    }

    void OnAnimEnd()
    {
        ObjectPoolManager.Unspawn( this.gameObject );
    }
}
