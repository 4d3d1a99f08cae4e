using UnityEngine;

/*
     * 关于播放特效
     * */
public enum AnimationType
{
    Idle,
    Walk,
    Attack,
    StandBy, // keep in idle, drop when stop attacking
    Dead,
    SAttack,
    Fall,
    ClimbUp,
}
