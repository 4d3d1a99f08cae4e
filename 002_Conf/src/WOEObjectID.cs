/// <summary>
/// One id space for game objects, split by prefix into numeric blocks: buildings, natural objects,
/// units, items, decorations, heroes, traps, magic and fight ids. Several blocks are bounded by
/// Begin/Start and End members that name no object. Members are not listed in value order, so
/// BID_Gift (6666) and BID_Wonder (5555) sit far above the building block of 0 to 32. Casting an
/// unlisted integer yields an unnamed value, not an error.
/// </summary>
public enum WOEObjectID
{
    /// <summary>
    /// ID_None is -1, below every real id.
    /// </summary>
    ID_None = -1,
    BID_TownCenter = 0,
    BID_Hut = 1,
    BID_GoldMine = 2,
    BID_Farm = 3,
    BID_GoldStorage = 4,
    BID_Barn = 5,
    BID_Barracks = 6,
    BID_MilitaryCamp = 7,
    BID_Tavern = 8,
    BID_TreasureHouse = 9,
    BID_Laboratory = 10,
    BID_Shrine = 11,
    BID_Wall = 12,
    BID_EmpireCastle = 13,
    BID_ArcherTower = 14,
    BID_FireBombard = 15,
    BID_IceBombard = 16,
    BID_RocketDefence = 17,
    BID_VulcanStatue = 18,
    BID_JupiterStatue = 19,
    BID_BallistaTower = 20,
    BID_AntiAirTower = 22,
    BID_Smithy = 23,
    BID_Vault = 24,
    BID_Arch = 25,
    BID_AlchemyFactory = 26,
    BID_VipShip = 27,
    BID_DarkOilFactory = 28,
    BID_IronStorage = 29,
    BID_HellTower = 30,
    BID_GuardianEagle = 31,
    BID_SlimeTower = 32,
    /// <summary>
    /// Dungeon building ids 51 to 53 lie strictly between BID_Dungeon_Start (50) and
    /// BID_Dungeon_End (60).
    /// </summary>
    BID_Dungeon_Start = 50,
    BID_Dungeon_Castle = 51,
    BID_Dungeon_Tower = 52,
    BID_Dungeon_HeroRally = 53,
    BID_Dungeon_End = 60,
    BID_RallyPoint = 97,
    BID_GemBox = 98,
    BID_SmallCastle = 99,
    /// <summary>
    /// Natural objects use 101 to 112, strictly between NID_NaturalBegin (100) and NID_NaturalEnd
    /// (113).
    /// </summary>
    NID_NaturalBegin = 100,
    NID_CopperMineSmall = 101,
    NID_CopperMineBig = 102,
    NID_SilverMineSmall = 103,
    NID_SilverMineBig = 104,
    NID_GoldMineSmall = 105,
    NID_GoldMineBig = 106,
    NID_Bush1 = 107,
    NID_Bush2 = 108,
    NID_AppleTree = 109,
    NID_OrangeTree = 110,
    NID_PeachTree = 111,
    NID_GoldAppleTree = 112,
    NID_NaturalEnd = 113,
    AID_Farmer = 200,
    AID_Worker = 201,
    AID_Footman = 202,
    AID_Archer = 203,
    AID_Thief = 204,
    AID_Cavalry = 205,
    AID_BombTrojans = 206,
    AID_Griffin = 207,
    AID_Imperian = 208,
    AID_Flamen = 209,
    AID_Jakiro = 210,
    AID_Titan = 211,
    AID_Centaur = 212,
    AID_Tauren = 213,
    AID_Dragon = 214,
    /// <summary>
    /// Shield item ids run 2000 to 2003; the diamond ids after them mix 810, the 3310 to 3320 range
    /// and ids based at 30000.
    /// </summary>
    IID_SHIELD_4Hours = 2000,
    IID_SHIELD_DAY = 2001,
    IID_SHIELD_2DAY = 2002,
    IID_SHIELD_WEEK = 2003,
    IID_DIAMOND_DAILY = 810,
    IID_DIAMOND_ONE_TEST = 30000,
    IID_DIAMOND_DAILY_TEST = 30001,
    IID_DIAMOND_FIRST = 3310,
    IID_DIAMOND_MONTH = 3311,
    IID_DIAMOND_SEVERAL = 3312,
    IID_DIAMOND_SMALLBAG = 3313,
    IID_DIAMOND_LARGEBAG = 3314,
    IID_DIAMOND_SMALLCHEST = 3315,
    IID_DIAMOND_LARGECHEST = 3316,
    IID_DIAMOND_LIMIT = 3317,
    IID_DIAMOND_LITTLE = 3318,
    IID_DIAMOND_WEEKLY = 3320,
    /// <summary>
    /// Resource packs put the resource in the tens digit and the size in the units digit: 320 to
    /// 322 are gold, 330 to 332 food and 340 to 342 iron, each LITTLE, SOME and MANY as 0, 1 and 2.
    /// </summary>
    IID_GOLD_LITTLE = 320,
    IID_GOLD_SOME = 321,
    IID_GOLD_MANY = 322,
    IID_FOOD_LITTLE = 330,
    IID_FOOD_SOME = 331,
    IID_FOOD_MANY = 332,
    IID_IRON_LITTLE = 340,
    IID_IRON_SOME = 341,
    IID_IRON_MANY = 342,
    /// <summary>
    /// GID ids 400 to 403 list diamond, gold, food and iron, the same order as WOEPurchaseType Gem
    /// to Iron (0 to 3).
    /// </summary>
    GID_DIAMOND = 400,
    GID_GOLD = 401,
    GID_FOOD = 402,
    GID_IRON = 403,
    /// <summary>
    /// Decorations use 501 to 553 between DID_DecorationBegin (500) and DID_DecorationEnd (554);
    /// the letters A to Z take 526 to 551, so FLAG22 and FLAG23 come after them.
    /// </summary>
    DID_DecorationBegin = 500,
    DID_DiaoSu = 501,
    DID_KaiXuanMen = 502,
    DID_PenQuan = 503,
    DID_RomaZhu = 504,
    DID_FLAG01 = 505,
    DID_FLAG02 = 506,
    DID_FLAG03 = 507,
    DID_FLAG04 = 508,
    DID_FLAG05 = 509,
    DID_FLAG06 = 510,
    DID_FLAG07 = 511,
    DID_FLAG08 = 512,
    DID_FLAG09 = 513,
    DID_FLAG10 = 514,
    DID_FLAG11 = 515,
    DID_FLAG12 = 516,
    DID_FLAG13 = 517,
    DID_FLAG14 = 518,
    DID_FLAG15 = 519,
    DID_FLAG16 = 520,
    DID_FLAG17 = 521,
    DID_FLAG18 = 522,
    DID_FLAG19 = 523,
    DID_FLAG20 = 524,
    DID_FLAG21 = 525,
    DID_CopperLetterA = 526,
    DID_CopperLetterB = 527,
    DID_CopperLetterC = 528,
    DID_CopperLetterD = 529,
    DID_CopperLetterE = 530,
    DID_CopperLetterF = 531,
    DID_CopperLetterG = 532,
    DID_CopperLetterH = 533,
    DID_CopperLetterI = 534,
    DID_CopperLetterJ = 535,
    DID_CopperLetterK = 536,
    DID_CopperLetterL = 537,
    DID_CopperLetterM = 538,
    DID_CopperLetterN = 539,
    DID_CopperLetterO = 540,
    DID_CopperLetterP = 541,
    DID_CopperLetterQ = 542,
    DID_CopperLetterR = 543,
    DID_CopperLetterS = 544,
    DID_CopperLetterT = 545,
    DID_CopperLetterU = 546,
    DID_CopperLetterV = 547,
    DID_CopperLetterW = 548,
    DID_CopperLetterX = 549,
    DID_CopperLetterY = 550,
    DID_CopperLetterZ = 551,
    DID_FLAG22 = 552,
    DID_FLAG23 = 553,
    DID_DecorationEnd = 554,
    /// <summary>
    /// Heroes use 601 to 622 inside HID_Begin (600) and HID_End (635).
    /// </summary>
    HID_Begin = 600,
    HID_Centurion = 601,
    HID_Athena = 602,
    HID_Anthony = 603,
    HID_Mercenary = 604,
    HID_Dingyuan = 605,
    HID_Lishu = 606,
    HID_Weixu = 607,
    HID_Lincao = 608,
    HID_Mayuan = 609,
    HID_Caohong = 610,
    HID_Cleopatra = 620,
    HID_Crassus = 621,
    HID_Crixus = 622,
    HID_End = 635,
    /// <summary>
    /// Each timed trap is its base trap id plus 50, e.g. TID_Trapper 701 and TID_Trapper_Time 751,
    /// all within 700 to 799.
    /// </summary>
    TID_Begin = 700,
    TID_Trapper = 701,
    TID_Bomb = 702,
    TID_BigBomb = 703,
    TID_GoldenBomb = 704,
    TID_FireworkBomb = 705,
    TID_GFireworkBomb = 706,
    TID_Trapper_Time = 751,
    TID_Bomb_Time = 752,
    TID_BigBomb_Time = 753,
    TID_GoldenBomb_Time = 754,
    TID_FireworkBomb_Time = 755,
    TID_GFireworkBomb_Time = 756,
    TID_End = 799,
    /// <summary>
    /// Magic ids 801 to 806 lie between TMID_Begin (800) and TMID_End (899).
    /// </summary>
    TMID_Begin = 800,
    TMID_MagicLighting = 801,
    TMID_MagicHeal = 802,
    TMID_MagicRage = 803,
    TMID_MagicJump = 804,
    TMID_MagicFroze = 805,
    TMID_MagicEarthquake = 806,
    TMID_End = 899,
    /// <summary>
    /// These GLID values (1100, 1101) differ from the GLID members of WOEBugleID, which use 1000 to
    /// 1003.
    /// </summary>
    GLID_Type_01 = 1100,
    GLID_Type_02 = 1101,
    /// <summary>
    /// Items 1200 to 1235 pair a single id with a bale one above it, e.g. ITEM_Epic 1210 and
    /// ITEM_EpicBale 1211; ITEM_BronzeBale instead sits ten above ITEM_Bronze.
    /// </summary>
    ITEM_Rare = 1200,
    ITEM_RareBale = 1201,
    ITEM_Epic = 1210,
    ITEM_EpicBale = 1211,
    ITEM_Bread = 1220,
    ITEM_BreadBale = 1221,
    ITEM_Lv1 = 1230,
    ITEM_Lv1Bale = 1231,
    ITEM_Lv7 = 1232,
    ITEM_Lv7Bale = 1233,
    ITEM_Lv15 = 1234,
    ITEM_Lv15Bale = 1235,
    ITEM_Bread_01 = 1250,
    ITEM_Bread_02 = 1251,
    ITEM_Bread_03 = 1252,
    ITEM_Bread_04 = 1253,
    ITEM_Bread_05 = 1254,
    ITEM_Bread_06 = 1255,
    ITEM_Bread_07 = 1256,
    ITEM_Bread_08 = 1257,
    ITEM_ALTHORY = 1300,
    ITEM_ENERGY = 1301,
    ITEM_RESSHIED = 1302,
    ITEM_NOVSHIED = 1303,
    ITEM_HORN1 = 1401,
    ITEM_HORN2 = 1402,
    ITEM_HORN3 = 1403,
    ITEM_HORN4 = 1404,
    ITEM_Bronze = 1501,
    ITEM_BronzeBale = 1511,
    /// <summary>
    /// HERO ids 1600 to 1603 are separate from the HID ids, so HERO_Athena (1600) and HID_Athena
    /// (602) never compare equal.
    /// </summary>
    HERO_Athena = 1600,
    HERO_Centurion = 1601,
    HERO_Anthony = 1602,
    HERO_Cleopatra = 1603,
    ITEM_Lv15OrangeDraw = 1700,
    ITEM_01resExchange = 1701,
    BID_Gift = 6666,
    BID_Wonder = 5555,
    /// <summary>
    /// Fight ids sit between FID_Fight_Begin (3000) and FID_Fight_End (3100).
    /// </summary>
    FID_Fight_Begin = 3000,
    FID_Fight_HP = 3001,
    FID_Fight_ATK01 = 3002,
    FID_Fight_ATK02 = 3003,
    FID_Fight_DEF01 = 3010,
    FID_Fight_End = 3100,
}
