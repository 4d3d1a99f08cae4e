/*
 * Ids of the achievements the battle counts itself (PlayerManager.achievements is keyed by id).
 */

public enum Achievement
{
    ACH_BATTLE_ATTACK_TIME = 13,
    ACH_BATTLE_TWO_STAR = 20,
}
