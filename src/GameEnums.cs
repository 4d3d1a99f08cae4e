/*
 * Game-wide enums for server platforms, attack targets, tiles, alliance actions, user status,
 * messages, purchases, skills, object states, wall pieces, shot effects and tile flags; all but
 * WOEBugleID and tk2dTileFlags count up from 0.
 */
using System;

public enum ServerPlatform
{
    V2DEV = 0,
    V3DEV = 1,
    WOECN2 = 2,
}

public enum Targets
{
    TARGETS_Ground = 0,
    TARGETS_Air = 1,
    TARGETS_GroundAndAir = 2,
}

public enum TileState
{
    UNOCCUPIED = 0,
    OCCUPANCY = 1,
}

public enum UnionActType
{
    Add = 0,
    Quit = 1,
    Kick = 2,
    Get = 3,
    Join = Add,
}

public enum UserStatus
{
    US_Online = 0,
    US_Offline = 1,
    US_Shield = 2,
    US_OnAttack = 3,
    US_Normal = US_Online,
}

public enum WOEBarrackType
{
    Normal = 0,
    BlackIron = 1,
    Brush = Normal,
}

public enum WOEBugleID
{
    /// <summary>
    /// Bugle ids start at 1000, distinct from the GLID_Type values at 1100 in WOEObjectID.
    /// </summary>
    GLID_Common = 1000,
    GLID_Empire = 1001,
    GLID_Colorful = 1002,
    GLID_Dynamic = 1003,
}

public enum WOEMessageID
{
    /// <summary>
    /// The four reserved messages 0 to 3 come before the game-specific ones, which start at 4.
    /// </summary>
    MSG_RESERVED_Enter = 0,
    MSG_RESERVED_Exit = 1,
    MSG_RESERVED_Update = 2,
    MSG_RESERVED_SetState = 3,
    MSG_ChangeState = 4,
    MSG_Attack = 5,
    MSG_BoardcastDestroy = 6,
    MSG_ShockBack = 7,
    MSG_ReplayChangedTarget = 8,
    MSG_ReplayDestroy = 9,
    // names of the enter message used by the state machines
    MSG_ENTER_STATE = MSG_RESERVED_Enter,
    MSG_UpdateState = MSG_RESERVED_Enter,
}

public enum WOEPurchaseType
{
    Gem = 0,
    Gold = 1,
    Food = 2,
    Iron = 3,
    Cash = 4,
    Diamond = Gem,
}

public enum WOEResType
{
    None = 0,
    Bugle = 1,
    Trap = 2,
    Hero = 3,
    Building = 4,
    Decoration = 5,
}

public enum WOESkillID
{
    Whirlwind = 0,
    Aurora = 1,
    SupportCall = 2,
    FootCall = 3,
    Summon_01 = 4,
    Shockwave_01 = 5,
    Whirlwind_01 = 6,
    Whirlwind_02 = 7,
    Qinglongaoyi = 8,
    FlashStorm = 9,
    Production = 10,
    Thunderstrike = 11,
}

public enum WOEStateID
{
    STATE_Gobal = 0,
    STATE_Idle = 1,
    STATE_Attack = 2,
    STATE_Seek = 3,
    STATE_Destroy = 4,
    STATE_Build = 5,
    STATE_Move = 6,
    STATE_Collect = 7,
    STATE_Produce = 8,
    STATE_Upgrade = 9,
    STATE_Skill = 10,
    STATE_ReplayChangedTarget = 11,
    STATE_ReplayDestroy = 12,
    STATE_FROZE = 13,
    // names of the global state used by the state machines
    STATE_NULL = STATE_Gobal,
    STATE_None = STATE_Gobal,
    STATE_Init = STATE_Gobal,
}

public enum WallDirect
{
    Center = 0,
    DirR = 1,
    DirRE = 2,
    DirL = 3,
    DirLE = 4,
    DirRL = 5,
}

public enum _ShootEffectType
{
    Projectile = 0,
    Bomb = 1,
    Missile = 2,
    Beam = 3,
    Effect = 4,
    FallBomb = 5,
}

/// <summary>
/// Flags use bits 24 to 26, leaving the low 24 bits clear, and can combine, e.g. FlipX | Rot90 is
/// 0x05000000.
/// </summary>
[Flags]
public enum tk2dTileFlags
{
    None = 0,
    FlipX = 0x01000000,
    FlipY = 0x02000000,
    Rot90 = 0x04000000,
}
