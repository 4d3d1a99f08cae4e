/*
 * Data holder: a lost-HP fraction, default 0.1, and a recovery code.
 */
using UnityEngine;

public class HeroRecoverConf
{
    public float lostHpPercent = 0.1f;
    public string hero_recovery_code = string.Empty;
}
