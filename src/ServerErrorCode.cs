/// <summary>
/// Result codes from the server: 0 is success, -1 means no code, and failures are negative, grouped
/// by feature in blocks of a thousand or a hundred. An integer with no matching member still casts
/// to this type but has no name, and Undefined holds the far-off value -123456.
/// </summary>
public enum ServerErrorCode
{
    NONE = -1,
    OK = 0,
    /// <summary>
    /// Item and compound failures occupy -1001 to -1005.
    /// </summary>
    ITEM_NOT_ENOUGH = -1001,
    ITEM_CONFIG_NOT_FOUND = -1002,
    ITEM_TYPE_MISMATCH = -1003,
    ITEM_COMPOUNDS_CONFIG_NOT_FOUND = -1004,
    COMPOUND_GOLD_NOT_ENOUGH = -1005,
    /// <summary>
    /// Account login failures occupy -1101 to -1106.
    /// </summary>
    ACCOUNT_LOGIN_ACCOUNT_ERROR = -1101,
    ACCOUNT_LOGIN_PASSWORD_ERROR = -1102,
    ACCOUNT_LOGIN_ACCOUNT_ILLEGAL = -1103,
    ACCOUNT_LOGIN_PASSWORD_ILLEGAL = -1104,
    ACCOUNT_LOGIN_ACCOUNT_EXIST = -1105,
    ACCOUNT_LOGIN_SESSION_ERROR = -1106,
    /// <summary>
    /// Kingdom battle codes start at -1200 rather than -1201.
    /// </summary>
    KINGDOM_ALREADY_JOIN = -1200,
    KINGDOM_BATTLE_NOT_START = -1201,
    KINGDOM_BATTLE_ALREADY_STARTED = -1202,
    KINGDOM_BATTLE_ALREADY_REGISTER = -1203,
    /// <summary>
    /// Limit-match codes run -1301 to -1312 and parallel the single-dungeon codes from -3003
    /// onward.
    /// </summary>
    LIMIT_MATCH_PLAYER_LEVEL_NOT_ENOUGH = -1301,
    LIMIT_MATCH_LEVEL_NOT_ENOUGH = -1302,
    LIMIT_MATCH_ENERGY_NOT_ENOUGH = -1303,
    LIMIT_MATCH_NOT_START_BATTLE = -1304,
    LIMIT_MATCH_BATTLE_ID_ERROR = -1305,
    LIMIT_MATCH_RAID_STAR_NOT_ENOUGH = -1306,
    LIMIT_MATCH_HERO_ID_ERROR = -1307,
    LIMIT_MATCH_RAID_NOT_OPEN = -1308,
    LIMIT_MATCH_MULIT_RAID_NOT_OPEN = -1309,
    LIMIT_MATCH_CONFIG_NO_FOUND = -1310,
    LIMIT_MATCH_TIMES_NOT_ENOUGH = -1311,
    LIMIT_MATCH_NOT_OPEN = -1312,
    SHOP_PAYMENT_CONFIG_ERROR = 1401,
    /// <summary>
    /// Hero and equipment codes run -2001 to -2013.
    /// </summary>
    HERO_NOT_FOUND = -2001,
    HERO_CONFIG_NOT_FOUND = -2002,
    HERO_LEVEL_NOT_MATCH = -2003,
    HERO_UPGRADE_ITEM_NOT_MATCH = -2004,
    HERO_SKILL_LEVEL_LIMIT = -2005,
    HERO_EXITS = -2006,
    HERO_EQUIP_EXITS = -2007,
    EQUIP_INDEX_ERROR = -2008,
    SLOT_ID_ERROR = -2009,
    SKILL_POINT_NOT_ENOUGH = -2010,
    HERO_SKILL_REFRESH_MOENY_NOT_ENOUGH = -2011,
    HERO_EQUIP_CONFIG_NOT_EXITS = -2012,
    EVOLUTION_GOLD_NOT_ENOUGH = -2013,
    /// <summary>
    /// Dungeon, raid and energy codes run -3001 to -3014.
    /// </summary>
    ELITE_TIME_NOT_ENOUGH = -3001,
    BUY_RAID_TIME_NOT_ENOUGH = -3002,
    SINGLE_DUNGEON_PLAYER_LEVEL_NOT_ENOUGH = -3003,
    SINGLE_DUNGEON_LEVEL_NOT_ENOUGH = -3004,
    ENERGY_NOT_ENOUGH = -3005,
    SINGLE_DUNGEON_NOT_START_BATTLE = -3006,
    SINGLE_DUNGEON_BATTLE_ID_ERROR = -3007,
    SINGLE_DUNGEON_RAID_STAR_NOT_ENOUGH = -3008,
    BUY_RAID_MOENY_NOT_ENOUGH = -3009,
    SINGLE_DUNGEON_HERO_ID_ERROR = -3010,
    MULIT_RAID_NOT_OPEN = -3011,
    SINGLE_DUNGEON_ELITE_NOT_OPEN = -3012,
    SINGLE_DUNGEON_TRANSIT_IS_FINISH = -3013,
    SINGLE_DUNGEON_CONFIG_NO_FOUND = -3014,
    /// <summary>
    /// Betting, lottery and hero-box codes sit at -4001 to -4003.
    /// </summary>
    BETTING_CONFIG_ERROR = -4001,
    LOTTERY_MOENY_NOT_ENOUGH = -4002,
    HERO_BOX_VIP_LEVEL_NOT_ENOUGH = -4003,
    /// <summary>
    /// Trader codes run -5001 to -5005, and mission codes -6001 to -6004.
    /// </summary>
    TRADER_UPDATE_MOENY_NOT_ENOUGH = -5001,
    TRADER_BUY_MOENY_NOT_ENOUGH = -5002,
    TRADER_BUY_HAVE_NOT_THIS_ITEM_CODE = -5003,
    TRADER_UPDATE_TIME_NOT_ENOUGH = -5004,
    TRADER_ITEM_IS_SOLD_OUT = -5005,
    MISSION_NOT_COMPLETE = -6001,
    MISSION_ALREADY_PICK = -6002,
    MISSION_TIME_ERROR = -6003,
    MISSION_LIMIT = -6004,
    /// <summary>
    /// Energy purchases take -7001 to -7003 and gold purchases -7004 to -7006, each pair followed
    /// by its over-max code.
    /// </summary>
    BUY_ENERGY_GEM_NOT_ENOUGH = -7001,
    BUY_ENERGY_TIME_NOT_ENOUGH = -7002,
    ENERGY_OVER_MAX = -7003,
    BUY_GOLD_GEM_NOT_ENOUGH = -7004,
    BUY_GOLD_TIME_NOT_ENOUGH = -7005,
    GOLD_OVER_MAX = -7006,
    /// <summary>
    /// Arena codes run -8001 to -8015.
    /// </summary>
    ARENA_TARGET_NOT_IN_RANK = -8001,
    ARENA_USER_NOT_IN_RANK = -8002,
    ARENA_OPPONENT_NOT_FOUND = -8003,
    ARENA_USE_TIMES_NOT_ENOUGH = -8004,
    ARENA_HERO_ID_ERROR = -8005,
    ANENA_NOT_START_BATTLE = -8006,
    ANENA_BATTLE_ID_ERROR = -8007,
    ARENA_NOT_NEED_BUY_CD_TIME = -8008,
    ARENA_BUY_CD_TIME_MOENY_NOT_ENOUGH = -8009,
    ARENA_BUY_REFRESH_MOENY_NOT_ENOUGH = -8010,
    ARENA_USE_TIMES_ENOUGH = -8011,
    ARENA_BUY_TIMES_NOT_ENOUGH = -8012,
    ANENA_TYPE_DIFF_OF_START = -8013,
    HAVE_NOT_FINISH_BATTLE = -8014,
    ARENA_CAN_NOT_BUY_CD_TIME = -8015,
    Undefined = -123456,
}
